/*
 * Counts tiempo down from initialTime and tiempo2 up toward it while win is inactive, shows tiempo
 * rounded to whole seconds, and raises lava with tiempo2.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalTimer : MonoBehaviour {

    public GameObject Player;
    public Text texto;
    public float tiempo;
    public float initialTime;
    public int dtime;
    public float tiempo2;
    public GameObject lava;
    public GameObject win;

    // Use this for initialization
    void Start () {
        tiempo = initialTime;
        Player = GameObject.FindWithTag("Player");
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        if (win.activeSelf == false)
        {
            if (tiempo > 0)
            {
                tiempo -= Time.deltaTime;
            }
            if (tiempo2 < initialTime)
            {
                tiempo2 += Time.deltaTime;
            }

        }
        dtime = Mathf.RoundToInt(tiempo);
        texto.text = "" + dtime;
		// Lava height scales tiempo2 against initialTime up to 3.43; with initialTime 60 and
		// tiempo2 30 the y is 1.715.
		lava.transform.position = new Vector3(lava.transform.position.x, tiempo2 * 3.43f/initialTime, lava.transform.position.z);
	}
}
