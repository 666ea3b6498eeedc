/*
 * Starts loading the scene named by level in the background and meanwhile spins indicator about
 * its Y axis at 100 degrees per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

    public GameObject indicator;
    public string level;

    private void Start()
    {
        // Cargarlo en otra escena
        SceneManager.LoadSceneAsync(level);
    }

    void Update()
    {
        indicator.GetComponent<RectTransform>().Rotate(0, 100 * Time.deltaTime, 0);
    }

}
