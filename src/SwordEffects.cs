using UnityEngine;

public class SwordEffects : MonoBehaviour {

	public GameObject Fler;
	public GameObject Reference;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each sword contact with an Enemy-tagged collider spawns one spark at Reference, with no
	/// rotation.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Enemy") {
			Instantiate (Fler, Reference.transform.position, Quaternion.identity);
		}
	}
}
