/*
 * Runs a frame-counted intro sequence. Update adds one to timer each frame and switches which of
 * the four camera objects is active as timer passes 50, 100 and 150. Past 180 it enables the
 * Player and Enemy scripts, the music AudioSource and the interface object. Past 200 it
 * deactivates its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class initial : MonoBehaviour
{
    public GameObject Jugador;
    public GameObject Enemy;
    public GameObject Cancion;
    public GameObject interfaces;
    public GameObject Camara1;
    public GameObject Camara2;
    public GameObject Camara3;
    public GameObject Camara4;
    /// <summary>
    /// Counts frames, not seconds, so how long the sequence lasts depends on the frame rate.
    /// </summary>
    public int timer;

    void Start()
    {
        timer = 0;
        Camara1.SetActive(true);
        Camara2.SetActive(false);
        Camara3.SetActive(false);
        Camara4.SetActive(false);
    }
    
    // Update is called once per frame
    void Update()
    {
        timer = timer + 1;

        // Gestionando cambios entre camaras

        if (timer>50 && timer<100)
        {
            Camara1.SetActive(false);
            Camara2.SetActive(true);
            Camara3.SetActive(false);
            Camara4.SetActive(false);
        }

        if (timer>100 && timer<150)
        {
            Camara1.SetActive(false);
            Camara2.SetActive(false);
            Camara3.SetActive(true);
            Camara4.SetActive(false);
        }

        if (timer > 150)
        {
            Camara1.SetActive(false);
            Camara2.SetActive(false);
            Camara3.SetActive(false);
            Camara4.SetActive(true);
        }

        // Gestionando activación de scripts y musica

        if (timer > 180)
        {
            Jugador.GetComponent<Player>().enabled = true;
            Enemy.GetComponent<Enemy>().enabled = true;
            Cancion.GetComponent<AudioSource>().enabled = true;
            interfaces.SetActive(true);
        }

        if (timer > 200)
        {
            // An inactive object gets no Update calls, so the sequence stops here. Resetting timer
            // restarts it if the object is reactivated.
            gameObject.SetActive(false);
            timer = 0;
        }
    }
}
