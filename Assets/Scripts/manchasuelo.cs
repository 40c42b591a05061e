/*
 * Fades a stain: the material starts opaque white, and from 1.1 seconds after Start it eases
 * toward transparent white; the object is destroyed once alpha falls below 0.12.
 */
using UnityEngine;

public class manchasuelo : MonoBehaviour {

	Color color;
	float nace;

	void Start () {
		GetComponent<MeshRenderer>().material.color = new Color(1,1,1,1.0f);
		color = new Color(1,1,1,0);
		nace = Time.time+0.1f;
	}
	
	// Update is called once per frame
	void Update () {
		if( (Time.time-nace)>1.0f )
		{
			GetComponent<MeshRenderer>().material.color = Color.Lerp(GetComponent<MeshRenderer>().material.color,color,0.3f*Time.deltaTime);
			if(GetComponent<MeshRenderer>().material.color.a < 0.12f){
				Destroy(gameObject);
			}
		}
	}
}
