/*
 * Plays two alternating footstep clips in time with Sujeto's walk and run animations. When a
 * clip's time lies between its two step times, paso1 plays; past the second time, paso2 plays.
 * pasoR and pasoL make each step sound once per pass, and the walk and run checks share these two
 * latches. Each animation state is also rewound to 0 once its time passes the clip length, so the
 * step windows come round again.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public GameObject Sujeto;
	public AudioClip paso1;
	public AudioClip paso2;
	public string animacioncaminar;
	public float tiempopaso1caminar;
	public float tiempopaso2caminar;
	public string animacioncorrer;
	public float tiempopaso1correr;
	public float tiempopaso2correr;
	public float tiempocorrer;

	AudioSource selfAudio;
	public bool pasoR;
	public bool pasoL;
	public float volume;

	void Start () {
		selfAudio = this.GetComponent<AudioSource> ();
	}
	

	void Update () {
		// With step times 0.2 and 0.6, time 0.3 plays paso1 and re-arms pasoL, 0.7 plays paso2,
		// and after the rewind 0.3 plays paso1 again.
		if (this.Sujeto.GetComponent<Animation> () [animacioncaminar].time > tiempopaso1caminar && this.Sujeto.GetComponent<Animation> () [animacioncaminar].time < tiempopaso2caminar && this.pasoR == false) {
			this.selfAudio.PlayOneShot (this.paso1, this.volume);
			this.pasoR = true;
			this.pasoL = false;
		} 

		if (this.Sujeto.GetComponent<Animation> () [animacioncaminar].time > tiempopaso2caminar && this.pasoL == false) {
			this.selfAudio.PlayOneShot (this.paso2, this.volume);
			this.pasoL = true;
			this.pasoR = false;
		} 
		if (this.Sujeto.GetComponent<Animation> () [animacioncorrer].time > tiempopaso1correr && this.Sujeto.GetComponent<Animation> () [animacioncorrer].time < tiempopaso2correr && this.pasoR == false) {
			this.selfAudio.PlayOneShot (this.paso1, this.volume);
			this.pasoR = true;
			this.pasoL = false;
		} 

		if (this.Sujeto.GetComponent<Animation> () [animacioncorrer].time > tiempopaso2correr && this.pasoL == false) {
			this.selfAudio.PlayOneShot (this.paso2, this.volume);
			this.pasoL = true;
			this.pasoR = false;
		} 
		if(  this.Sujeto.GetComponent<Animation> () [animacioncaminar].time > this.Sujeto.GetComponent<Animation> () [animacioncaminar].length ){
			this.Sujeto.GetComponent<Animation> () [animacioncaminar].time = 0;
		}
		if(  this.Sujeto.GetComponent<Animation> () [animacioncorrer].time > this.Sujeto.GetComponent<Animation> () [animacioncorrer].length ){
			this.Sujeto.GetComponent<Animation> () [animacioncorrer].time = 0;
		}
	}
}
