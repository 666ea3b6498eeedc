/*
 * Animates a water material each frame by scrolling texture offsets and swinging a _cutoff float
 * back and forth between cutoffMin and cutoffMax. Both advance by Velocidad/1000 per frame, so
 * their speed depends on frame rate.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	public MeshRenderer WaterMesh;
	float OffsetX, OffsetY;
	public float Velocidad;
	public Vector2 frecuencia;
	public float cutoffMin;
	public float cutoffMax;


	private float cutoffwidth;
	private float cutstate;

	public bool moveX;
	public bool moveY;

	// Use this for initialization
	void Start () {
		OffsetX = 0.0f;
		OffsetY = 0.0f;
		cutstate = 0;
		cutoffwidth = cutoffMin;
	}
	
	// Update is called once per frame
	void Update () {
		// frecuencia is rebuilt from the offsets each frame, so any value set on it beforehand is
		// overwritten; _MainTex scrolls at twice this rate.
		frecuencia = new Vector2(OffsetX,OffsetY);
		WaterMesh.material.mainTextureOffset = frecuencia;
		if (WaterMesh.material.GetTexture ("_BumpMap") != null) {
			WaterMesh.material.SetTextureOffset("_BumpMap", frecuencia);
		}
		WaterMesh.material.SetTextureOffset("_MainTex", frecuencia * 2.0f);
		if (WaterMesh.material.GetTexture ("_InitMap") != null) {
			WaterMesh.material.SetTextureOffset("_InitMap", frecuencia);
		}

		if(moveX == true)
			if (OffsetX < 1.2f ) OffsetX += Velocidad/1000;


		if(moveY == true)
			if (OffsetY < 1.2f ) OffsetY += Velocidad/1000;

		// With Velocidad 5 an enabled offset gains 0.005 per frame and wraps to 0 after about 200
		// frames.
		if (OffsetX > 1.0f) OffsetX = 0;
		if (OffsetY > 1.0f) OffsetY = 0;

		if (cutstate == 0)
			cutoffwidth += Velocidad/1000;
		if (cutstate == 1)
			cutoffwidth -= Velocidad/1000;
		// Direction flips only after the width passes a bound, so it overshoots each bound by up
		// to one step.
		if (cutoffwidth > cutoffMax) {
			cutstate = 1;
		}

		if (cutoffwidth < cutoffMin) {
			cutstate = 0;
		}
		WaterMesh.material.SetFloat ("_cutoff", cutoffwidth);

	}
}
