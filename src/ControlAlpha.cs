using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a black overlay's alpha toward opaque or clear, depending on opaco.
/// </summary>
public class ControlAlpha : MonoBehaviour {

	public Image Black;
	public bool opaco;
	public float opacity;

	// Use this for initialization
	void Start () {
		// Starting at 1 means the scene opens fully black and fades in unless opaco is set.
		opacity = 1;
	}
	
	// Update is called once per frame
	void Update () {

		if(opaco == false && opacity > 0)
		{
			// The step is per frame, so a full fade takes about 50 frames.
			opacity -= 0.02f;
			this.Black.color = new Color(0f, 0f, 0f, opacity);
		}

		if(opaco == true && opacity < 1)
		{
			opacity += 0.02f;
			this.Black.color = new Color(0f, 0f, 0f, opacity);
		}

	}
}
