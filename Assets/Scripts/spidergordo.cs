/*
 * Moves an enemy along its own z axis at speed*8 units per second and kills it when a touch ray
 * within 60 units hits it. A kill plays effects, leaves a stain and reports 2 points to
 * GameManager; passing x -30 reports -1 as an escape. Muerta keeps it to one report.
 */
using UnityEngine;

public class spidergordo : MonoBehaviour {
	public float speed = 0.5f;	

	private Animation anim;
	bool Muerta;

	public GameObject Mancha;
	public AudioClip Pisado;
	public GameObject Salpica;
	public GameObject Cartel;
	public GameObject ManchaPantalla;

	public void RecibeMuerte(){
		if(Muerta)
		{
			return;
		}

		GetComponent<AudioSource>().PlayOneShot(Pisado);
		Instantiate(Salpica,transform.position,transform.rotation);
		// After the 180-degree turn, Update's continuing Translate carries the body back during
		// its last two seconds. The disabled collider stops further touch hits.
		transform.Rotate(0,180,0);
		anim.Play("Attack");
		gameObject.GetComponent<Collider>().enabled = false;
		Instantiate(ManchaPantalla,new Vector3(-29.4f,28.12f,0),Quaternion.Euler(360-44,270,360-59));

		GameObject mancha = (GameObject) Instantiate (Mancha, transform.position, transform.rotation);
		mancha.transform.Rotate(0,180,0);
		mancha.transform.Translate(0,0.05f,0);
		// The stain keeps 70% of the body's scale, flattened to 0.03 high.
		Vector3 scale=transform.localScale;
		scale*=0.7f;
		scale.y=0.03f;
		mancha.transform.localScale = scale;
		Handheld.Vibrate();

		if(Cartel){
			Cartel.SetActive(false);
		}

		if(!Muerta){
			GameObject.Find("GameManager").GetComponent("manager").SendMessage("SpiderMuerto",2);
		}
		Destroy(mancha,10.0f);
		Destroy(gameObject,2);
		Muerta = true;
	}

	public void MuestraCartel(){
		if(Cartel){
			Cartel.SetActive(true);
		}
	}

	void Start () {
		anim = GetComponent<Animation>();
		
		foreach (AnimationState state in anim) {
			state.speed = 2.0f*speed;
		}
	}
	
	void Update () {
		if( transform.position.x < -30 && !Muerta){
			GameObject.Find("GameManager").GetComponent("manager").SendMessage("SpiderMuerto",-1);
			Destroy(gameObject,0.1f);
			Muerta = true;
		}

		transform.Translate(0, 0, speed*8*Time.deltaTime);

		// Touch control
		if(Input.touchCount>0 && !Muerta){	
			RaycastHit hit;
			Ray ray;
			Touch touch;
			
			for(int c=0;c<Input.touchCount;c++)
			{
				touch = Input.touches[c];
				ray  = Camera.main.ScreenPointToRay (touch.position); 
				bool rayhit = Physics.Raycast(ray,out hit,60);
				if(rayhit && !Muerta && hit.transform){
					if(hit.transform.gameObject == gameObject){
						RecibeMuerte();
					}
				}
			}
		}
	}
}
