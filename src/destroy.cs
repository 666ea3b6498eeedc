using UnityEngine;

/// <summary>
/// Removes its object on the 16th frame. The lifetime counts frames, so it varies with frame rate.
/// </summary>
public class destroy : MonoBehaviour {

	int timer;
	// Use this for initialization
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer++;
		if (timer > 15) {
			Destroy (this.gameObject);
		}
	}
}
