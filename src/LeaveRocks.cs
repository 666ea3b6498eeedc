/*
 * Spawns five copies of RocaBase at random points once lanzar is raised, which Enemy does in its
 * summon state. While lanzar holds, each frame rerolls the five positions and advances timer; once
 * timer exceeds limittime, the last rolled positions are spawned and lanzar and timer are reset.
 */
using UnityEngine;

public class LeaveRocks : MonoBehaviour {

    public GameObject RocaBase;
    public int timer;
    public int limittime;
    public Vector3[] posiciones;
    Vector3 posicion1;
    Vector3 posicion2;
    Vector3 posicion3;
    Vector3 posicion4;
    Vector3 posicion5;
    public bool lanzar;


    // Use this for initialization
    void Start () {
        timer = 0;

    }
	
	// Update is called once per frame
	void Update () {
        if (lanzar == true)
        {
            // Int Random.Range excludes the maximum, so coordinates are whole numbers with x from
            // -13 to 21, y from 27 to 39 and z from -10 to 9.
            posicion1 = new Vector3(Random.Range(-13, 22), Random.Range(27, 40), Random.Range(-10, 10));
            posicion2 = new Vector3(Random.Range(-13, 22), Random.Range(27, 40), Random.Range(-10, 10));
            posicion3 = new Vector3(Random.Range(-13, 22), Random.Range(27, 40), Random.Range(-10, 10));
            posicion4 = new Vector3(Random.Range(-13, 22), Random.Range(27, 40), Random.Range(-10, 10));
            posicion5 = new Vector3(Random.Range(-13, 22), Random.Range(27, 40), Random.Range(-10, 10));
            timer++;

        }

        if(timer > limittime)
        {
            // posiciones needs at least five elements.
            posiciones[0] = posicion1;
            posiciones[1] = posicion2;
            posiciones[2] = posicion3;
            posiciones[3] = posicion4;
            posiciones[4] = posicion5;

            for(var i = 0; i < 5; i++)
            {
                Instantiate(RocaBase, posiciones[i], Quaternion.identity);
            }

            lanzar = false;
            timer = 0;
        }
	}
}
