/*
 * Loads the scene named by level when the Jump button is pressed, or whenever loadlevel is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadscene : MonoBehaviour
{
    public string level;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            loadlevel();
        }
    }

    public void loadlevel()
    {
        SceneManager.LoadScene(level);
    }
}
