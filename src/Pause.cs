/*
 * A coroutine polls the "Pause" button every frame and toggles Time.timeScale between 0 and 1; any
 * nonzero scale pauses.
 */
using UnityEngine;
using System.Collections;

public class Pause : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(TogglePauseOnButton());

    }
	
    IEnumerator TogglePauseOnButton()
    {
        while (true) { 
            if(Input.GetButtonDown("Pause"))
            {
                if(Time.timeScale == 0)
                {
                    Time.timeScale = 1;
                } else
                {
                    Time.timeScale = 0;
                }
            }
                // yield return null resumes each frame even at timeScale 0, so unpausing still
                // works.
                yield return null;
        }
    }
}
