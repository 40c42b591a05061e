/*
 * Runs a spider that moves forward and bounces sideways between z = -3 and 3. It lives until it is
 * squashed by a touch or by the vehicle's RecibeMuerte, or until it escapes past x = -30 or after
 * 10 seconds. Matala flattens the body, leaves a stain and splash, hides the optional Cartel, and
 * reports points to the GameManager's manager: 4 for a ZombieBl clone, which also triggers
 * ApagaLuz, and 2 otherwise. An escape reports -1 and vibrates the device. Muerta makes each kill
 * or escape report only once.
 */
using UnityEngine;

public class animaspider : MonoBehaviour {

	private Animation anim;
	private float speed;
	private bool Muerta;
	public GameObject Mancha;
	private float direc;
	
	private float TiempoVida;
	public GameObject Salpica;
	public GameObject Cartel;
	public AudioClip Pisado;

	public void RecibeMuerte()
	{
			Matala();
	}
	
	public void MuestraCartel()
	{
			if((Cartel)) {
				Cartel.SetActive(true);
			}
	}

	/// <summary>
	/// Levels below 1 keep the speed chosen in Awake. For example, level 2 gives 1.8 to 2.4, and
	/// animation plays at twice that.
	/// </summary>
	public void Velocidad(int nivel)
	{
		if(nivel<1) return;

		float niv = nivel;
		speed = Random.Range(0.8f,1.4f) + niv/2f;
		AjustaVel(speed);
	}

	void Awake () {
		speed = Random.Range(0.8f,1.5f);
		transform.localScale *=Random.Range(0.9f,1.3f);
		Muerta = false;
		// Half the spiders run straight with direc at 0. The rest start drifting at ±3 units per
		// second.
		if(Random.Range(0,10)>4) {
			if(Random.Range(0,10)>4) {
				direc = 3f;
			}
			else {
				direc = -3;
			}
		}

		AjustaVel(speed);
		TiempoVida = Time.time;
	}

	private void AjustaVel(float vel)
	{
		anim = GetComponent<Animation>();
		foreach (AnimationState state in anim)
				{
					// Spider clips run at twice the movement speed value. For example, speed 1.2
					// plays clips at 2.4.
					state.speed = 2f * vel;
				}
	}
	
	public void Matala()
	{
			// This guard stops a touch and a vehicle hit in the same frame from scoring the same
			// spider twice.
			if(Muerta) return;
			
			GetComponent<AudioSource>().pitch = Random.Range(0.8f,1.2f);
			GetComponent<AudioSource>().PlayOneShot(Pisado);
	
			GetComponent<CapsuleCollider>().enabled = false;
			GameObject mancha = (GameObject)Instantiate(Mancha,transform.position,transform.rotation);
			Instantiate(Salpica,transform.position,transform.rotation);
			mancha.transform.Rotate(0f,Random.Range(160,220),0f);
			mancha.transform.Translate(0f,0.05f,0f);
			// The x and z scale end at 0.7 × 1.3 = 0.91 of their old size, while y is set outright
			// to 0.3. For example, a scale of (1,1,1) becomes (0.91, 0.3, 0.91).
			Vector3 escala = transform.localScale;
			escala*=0.7f;
			escala*=1.3f;
			escala.y = 0.3f;
			transform.localScale = escala;

			if((Cartel)) {
				Cartel.SetActive(false);
			}
			if(gameObject.name == "ZombieBl(Clone)") {
				GameObject.Find("GameManager").GetComponent("manager").SendMessage("ApagaLuz");
				if(Muerta==false) GameObject.Find("GameManager").GetComponent("manager").SendMessage("SpiderMuerto",4);
			}
			else {
				if(Muerta==false) GameObject.Find("GameManager").GetComponent("manager").SendMessage("SpiderMuerto",2);
			}

			Destroy(gameObject,2.2f);
			AjustaVel(1.2f);
			Muerta = true; 

	}

	// Update is called once per frame
	void Update () {


		// An escape only counts while the spider is alive, which keeps squashed spiders that are
		// still sinking from also reporting -1.
		if((transform.position.x<-30 || Time.time - TiempoVida>10) && !Muerta) {
				GameObject.Find("GameManager").GetComponent("manager").SendMessage("SpiderMuerto",-1);
				Destroy(gameObject);
				Muerta = true;
				Handheld.Vibrate();
		}

		if(!Muerta)
		{
			transform.Translate(direc*Time.deltaTime,0f,speed*8f*Time.deltaTime);

			if(transform.position.z<-3) direc = 3f;
			if(transform.position.z>3) direc = -3f;
		}
		// The 2.2 s delay on Destroy lets a squashed spider sink about 0.3 × 2.2 = 0.66 units.
		if(Muerta) {
			Vector3 poss = transform.position;
			poss.y-=0.3f*Time.deltaTime;
			transform.position = poss;
		}


		// Each touch casts a 60-unit ray, and only a hit on this object kills it.
		if(Input.touchCount>0 && !Muerta)
		{
			RaycastHit hit;
			foreach(Touch toque in Input.touches)
			{
				Ray ray = Camera.main.ScreenPointToRay(toque.position);
				bool colision = Physics.Raycast(ray,out hit,60f);
				if(colision && !Muerta)
				{
					if(hit.transform && hit.transform.gameObject == this.gameObject)
					{
						Matala();
					}
				}
			}	
		}


	}
}
