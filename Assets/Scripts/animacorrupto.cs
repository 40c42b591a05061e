/*
 * Runs a walking figure that moves forward with a random sideways drift, turns to face its motion,
 * and is removed after 10 seconds or past x = -38.5. Awake rolls speed, size, drift and, for
 * zombies, a gait clip. Velocidad later resets the speed from a level number. A touch ray that
 * hits the figure calls HayToque, which leaves a stain, plays the death sound, and tells the
 * GameManager's manager to take one life. Muerta switches Update from walking to sinking, and it
 * stops touches and level changes from acting again.
 */
using UnityEngine;

public class animacorrupto : MonoBehaviour {

	private Animation anim;
	private float speed;
	private bool Muerta;
	public GameObject Mancha;
	public GameObject Salpica;
	private float direc;
	
	private float TiempoVida;
	public GameObject Experiencia;
	public AudioClip Pisado;

	/// <summary>
	/// The vehicle calls this on contact. It removes the figure at once, with no stain, sound or
	/// lost life, unlike HayToque.
	/// </summary>
	public void Salvado()
	{
			Destroy(gameObject);
			Muerta = true;
	}
	
	public void Velocidad(int nivel)
	{
		// For example, level 3 gives 0.8–1.4 plus 1.5, so a speed of 2.3 to 2.9.
		if(nivel<1) return;
		
		if(Muerta) return;
		float niv = nivel;
		speed = Random.Range(0.8f,1.4f) + niv/2f;
		// All move at the new level speed; only zombies animate at it. For walk04, movement is
		// halved while animation keeps the unhalved rate (speed / 2 × 2).
		if(gameObject.tag == "zombie") {

			if (anim.IsPlaying("walk04")) {
				speed/=2f;
				AjustaVel(speed*2);				
			}
			else AjustaVel(speed);	

		}
	}
	
	void Awake () {
		speed = Random.Range(1f,1.3f);
		transform.localScale *=Random.Range(0.9f,1.1f);
		Muerta = false;
		// Half the time direc stays 0 and the path is straight. Otherwise the figure drifts left
		// or right with equal odds.
		if(Random.Range(0,10)>4) {
			if(Random.Range(0,10)>4) {
				direc = 0.03f;
			}
			else {
				direc = -0.03f;
			}
		}

		anim = GetComponent<Animation>();
		TiempoVida = Time.time;
		// vel holds the speed from before the walk04 halving below, so a walk04 zombie animates at
		// the full rate but moves at half.
		float vel = speed;
		if(gameObject.tag == "zombie") {
			// The integer Random.Range excludes 4 and yields 0 to 3. Case 0 falls to default, so
			// run01 is picked twice as often as run02 or walk04.
			switch (Random.Range(0,4)) {
				case 1: anim.Play("run01"); break;
				case 2: anim.Play("run02"); break;
				case 3: anim.Play("walk04"); speed/=2f; break;
				default: anim.Play("run01"); 
					break;
			}
		}

		AjustaVel(vel);
	}
	
	private void AjustaVel(float vel)
	{
		// Every clip on the Animation gets 1.2 × vel. For example, vel 1.1 plays clips at 1.32.
		anim = GetComponent<Animation>();
		foreach (AnimationState state in anim)
				{
					state.speed = 1.2f * vel;
				}
	}
	
	
	
	// Update is called once per frame
	void Update () {
		Vector3 posi = transform.position;

		// This lifetime check ignores Muerta. Destroy takes effect at the end of the frame, so the
		// rest of this Update still runs once.
		if((transform.position.x<-38.5f && !Muerta) || (Time.time - TiempoVida>10f)) {
				Destroy(gameObject);
				Muerta = true;
		}
		// After a touch, HayToque keeps the object alive for 1.5 s, so it sinks about 0.6 × 1.5 =
		// 0.9 units before removal.
		if(Muerta) {
			Vector3 poss = transform.position;
			poss.y-=0.6f*Time.deltaTime;
			transform.position = poss;
		}
		if(!Muerta)
		{
			transform.Translate(direc*Time.deltaTime,0f,speed*8f*Time.deltaTime);

			// Beyond z = ±3 the drift turns back toward the centre at the smaller rate of 0.01.
			if(transform.position.z<-3) direc = 0.01f;
			if(transform.position.z>3) direc = -0.01f;
		}
				// destino is this frame's displacement. The figure turns toward it by at most 200
				// degrees per second.
				Vector3 destino = transform.position - posi;
				Vector3 newDirec = Vector3.RotateTowards(transform.forward, destino, 200f*Mathf.Deg2Rad*Time.deltaTime,0);
                newDirec = newDirec.normalized;
                // Aplicamos el resultado a rotation
                transform.rotation = Quaternion.LookRotation(newDirec);



		// Each touch casts its own 60-unit ray, and only a hit on this exact object counts.
		if(Input.touchCount>0 && !Muerta)
		{
			RaycastHit hit;
			foreach(Touch toque in Input.touches)
			{
				Ray ray = Camera.main.ScreenPointToRay(toque.position);
				bool colision = Physics.Raycast(ray,out hit,60f);
				if(colision && !Muerta)
				{
					Debug.Log(hit.transform.gameObject.name);
					if(hit.transform && hit.transform.gameObject == this.gameObject)
					{
						HayToque();
					}
				}
			}	
		}

	}

	void HayToque()
	{
			GetComponent<AudioSource>().pitch = Random.Range(0.8f,1.2f);
			GetComponent<AudioSource>().PlayOneShot(Pisado);

			// Disabling the collider stops later rays from hitting the figure while it plays out
			// its 1.5 s death.
			GetComponent<CapsuleCollider>().enabled = false;
			GameObject mancha = (GameObject)Instantiate(Mancha,transform.position,transform.rotation);
			mancha.transform.Rotate(new Vector3(0,Random.Range(0f,180f),0));
			mancha.transform.Translate(0f,0.2f,0f);

            if(Salpica!=null) Instantiate(Salpica,transform.position,transform.rotation);

           	anim.Stop();

			// Aqui hago muertos para no dejar cadáver
			if(gameObject.tag == "persona") {
				anim = GetComponent<Animation>();
				// Values 6–9 out of 0–9 choose down_20_p, so it plays 40% of the time and down_21
				// plays 60%.
				if(Random.Range(0,10)>5) anim.Play("down_20_p");
				else anim.Play("down_21");
			}




            // Death clips play at 1.2 × 0.5 = 0.6 speed.
            AjustaVel(0.5f);

			Destroy(gameObject,1.5f);
			Muerta = true;
			// The manager is looked up by object name on every kill and told to remove one life.
			GameObject.Find("GameManager").GetComponent("manager").SendMessage("QuitaVida",1);

	}
}
