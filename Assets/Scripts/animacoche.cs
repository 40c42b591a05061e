/*
 * Drives a vehicle forward every frame while spinning its wheels. On a collision it sends
 * RecibeMuerte to objects tagged "arania" and Salvado to objects tagged "persona". It destroys
 * itself once its x position drops below -74.
 */
using UnityEngine;

public class animacoche : MonoBehaviour {

	public GameObject[] Ruedas;
	bool Muerto;
	float speed = 5f;

	void OnCollisionEnter	(Collision col) 
	{
		Debug.Log(col.transform.name);
		if(col.transform.tag == "arania") {
				col.gameObject.SendMessage("RecibeMuerte",SendMessageOptions.DontRequireReceiver);
		}

		if(col.transform.tag == "persona") {
				col.gameObject.SendMessage("Salvado",SendMessageOptions.DontRequireReceiver);
		}
	}


	void Start () {
		Muerto = false;
	}
	
	// Update is called once per frame
	void Update () {
			if(!Muerto)
			{
				// Translate moves in local space, so each second the body advances speed × 8 = 40
				// units along its own z axis and drifts 1 unit along x.
				transform.Translate(1f*Time.deltaTime,0f,speed*8f*Time.deltaTime);
			}

			for(int i=0;i<Ruedas.Length;i++)
			{
				Ruedas[i].transform.Rotate(Time.deltaTime*500f,0f,0f);
			}

			if(transform.position.x<-74f)
			{
				Muerto = true;
				Destroy(gameObject);
			}
	}
}
