/*
 * Makes a rock break apart on hitting terrain. A trigger contact with a collider tagged Terrain
 * sets impacto and enables each part's CapsuleCollider. From then on, Update hides the steam,
 * shows the explosion and counts frames until timer exceeds tiempo, then destroys the rock.
 */
using UnityEngine;

public class rockdestroy : MonoBehaviour
{
    public GameObject steam;
    public GameObject Explotion;
    public GameObject[] RockParts;
    public bool impacto;
    public int timer;
    public int tiempo;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
    }

    void Update()
    {
        if (impacto)
        {
            timer++;

            // desactivar out particle

            steam.SetActive(false);

            // Activar explocion

            Explotion.SetActive(true);
        }

        // Destruyendo la roca

        if(timer > tiempo)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Terrain")
        {
            impacto = true;
            foreach(GameObject parts in RockParts)
            {
                parts.GetComponent<CapsuleCollider>().enabled = true;
            }
        }
    }
}
