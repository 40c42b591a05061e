/*
 * Runs one round of the game. Update spawns enemy prefabs on a shrinking timer while the live
 * count NumSpider is below the cap NumMax. Each enemy script reports back through SpiderMuerto,
 * which feeds RecibePuntos; negative reports are escapes, and every fifth escape costs a life in
 * QuitaVida. The last life ends the round and saves the best score in PlayerPrefs. Final gates
 * spawning and scoring, and Start leaves it set, so play begins only when Restart calls Inicia.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class manager : MonoBehaviour {

	public GameObject Spd1;
	public GameObject Spd2;
	public GameObject Spd3;
	public GameObject SpdGordo;
	public GameObject SpdBlanco;
	public GameObject Hombre;
	public GameObject Coche;
	public GameObject MonedaComb;

	bool sp1, sp2, sp3, spg, spb, sph;

	public Text Puntos;
	public Text sVidas;
	public Text sNivel;
	public GameObject Impacto;
	public GameObject PanelGameover;
	public GameObject Luz;

	int NumSpider;
	float Conta;
	int puntos;
	bool Final;
	int nivel;
	int ContaEscapes;
	public GameObject Hierba;
	
	public AudioClip LevelUpSnd;
	public AudioClip FinalSnd;
	public AudioClip SinLuzSnd;
	public AudioClip QuitaVidaSnd;
	public AudioClip SaleBixo;
	public AudioClip RecordSnd;
	int ContaMuertes;
	public AudioClip sndCombo;
	int pts_ant;
	int pts_vidas;

	public GameObject pFondo;
	public Text RecordTxt;
	public Text PointsTxt;
	bool Pausa;
	float tcoche;

	int NumMax=5;

	float Intervalo=3.0f;
	int Vidas=3;

	bool aLuz=true;

	/// <summary>
	/// The light's state is saved so that one already dimmed by ApagaLuz stays off on resume; a
	/// timeScale of 0 also freezes the WaitForSeconds in EnciendeLuz and Impactado.
	/// </summary>
	public void BtonPausa(){

		Pausa = ! Pausa;
		if(Pausa){
			aLuz = Luz.GetComponent<Light>().enabled;
			Luz.GetComponent<Light>().enabled = false;
			Time.timeScale = 0;
		}
		else{
			Luz.GetComponent<Light>().enabled = aLuz;
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// The score never drops below zero. A negative pts is an escape: the fifth escape resets the
	/// count and costs one life, and the early return means only gains can raise the level.
	/// </summary>
	public void RecibePuntos(int pts){
		puntos += pts;
		if(puntos<0)
		{
			puntos = 0;
		}
		Puntos.text = puntos.ToString();

		if(pts<0)
		{
			ContaEscapes++;
			if(ContaEscapes>4){
				ContaEscapes = 0;
				QuitaVida(1);
			}
			return;
		}

		// Ha cambiado de nivel // Puntos por nivel => 200
		if( (puntos-pts_ant)>200 ){
			pts_ant = puntos;
			FabricaHorda();
			nivel++;
			sNivel.text = nivel.ToString();
			// Sonido
			GetComponent<AudioSource>().pitch = 1.0f;
			GetComponent<AudioSource>().PlayOneShot(LevelUpSnd);
			puntos += 30;
			Puntos.text = puntos.ToString();

			// A life each 500 points: pts_vidas is the score at the last extra life. Passing the
			// mark also clears the escape count; at most 8 lives.
			if((puntos-pts_vidas)>500){
				ContaEscapes=0;
				if(Vidas<8)
				{
					Vidas++;
					pts_vidas = puntos;
				}
			}
			sVidas.text = Vidas.ToString();

		}
	}

	public void OcultaHierba(){
		Hierba.SetActive(false);
	}

	public void ApagaLuz(){
		// Sonido
		GetComponent<AudioSource>().PlayOneShot(SinLuzSnd);
		Luz.GetComponent<Light>().enabled = false;
		StartCoroutine(EnciendeLuz());
	}
	
	IEnumerator EnciendeLuz(){
		yield return new WaitForSeconds(5.0f);
		Luz.GetComponent<Light>().enabled = true;
		StopCoroutine(EnciendeLuz());
	}

	public void Marcadores(){
		// Sonido
		GetComponent<AudioSource>().PlayOneShot(SinLuzSnd);
		GameObject.Find("GooglePlay").GetComponent("MainGui").SendMessage("MuestraPuntos");
	}

	public void MasJuegos(){
		// Sonido
		GetComponent<AudioSource>().PlayOneShot(SinLuzSnd);
		Application.OpenURL ("http://play.google.com/store/apps/dev?id=DEVELOPER_ID");
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
	}

	public void BtnRate(){
		// Sonido
		GetComponent<AudioSource>().PlayOneShot(SinLuzSnd);
		Application.OpenURL ("market://details?id=com.drabevel.crushzombies");
	}

	public void Restart(){
		// Sonido
		GetComponent<AudioSource>().PlayOneShot(SinLuzSnd);
		Inicia();
	}

	public void Salir(){
		// Sonido
		GetComponent<AudioSource>().PlayOneShot(QuitaVidaSnd);
		PanelGameover.GetComponent<CPanel>().Muestra(false);
		StartCoroutine(Salya());
	}
	
	IEnumerator Salya(){
		yield return new WaitForSeconds(0.5f);
		Application.Quit();
	}
	
	/// <summary>
	/// More than one kill during a drawn line earns a bonus equal to the kill count (3 kills add 3
	/// points) plus a coin. The bonus skips RecibePuntos, so it never triggers a level-up. The
	/// counter resets either way.
	/// </summary>
	public void FinLinea(){
		if(ContaMuertes>1){
			puntos += ContaMuertes;
			Puntos.text = puntos.ToString();
			GetComponent<AudioSource>().PlayOneShot(sndCombo);
			GameObject moneda = (GameObject) Instantiate(MonedaComb, new Vector3(-14, 0, 0), transform.rotation);
			moneda.transform.Rotate(15,90,0);
		}
		ContaMuertes = 0;
	}

	/// <summary>
	/// Kills and escapes both free a slot under the spawn cap, clamped at zero. After the round
	/// ends only the slot count changes. Kills feed the combo only while dibujalineas.Dibujando is
	/// set and pts is positive.
	/// </summary>
	public void SpiderMuerto(int pts){
		NumSpider--;
		if(NumSpider < 0 )
		{
			NumSpider = 0;
		}
		if(Final)
		{
			return;
		}

		RecibePuntos(pts);
		if(dibujalineas.Dibujando && pts>0){
			ContaMuertes++;
		}
	}

	/// <summary>
	/// Losing a life eases the pace: an interval under 0.7 seconds grows by 0.15, and with fewer
	/// than 3 lives a cap above 8 drops to 8.
	/// </summary>
	public void QuitaVida(int vidas){
		if(Final)
		{
			return;
		}


		Vidas--;
		if(Intervalo<0.7f){
			Intervalo+=0.15f;
		}
		if( (Vidas<3) && (NumMax>8) ){
			NumMax=8;
		}
		sVidas.text=Vidas.ToString();
		// Impacto
		Impacto.SetActive(true);

		// Sonido
		GetComponent<AudioSource>().PlayOneShot(QuitaVidaSnd);
		StartCoroutine(Impactado());
		
		if(Vidas<1){
			PanelGameover.GetComponent<CPanel>().Muestra(true);

			pFondo.SetActive(true);
			Final= true;

			int NumRecord;

			// GetInt gives 0 when nothing is stored, so the first round that scores sets a record.
			NumRecord = PlayerPrefs.GetInt("Record");

			if(puntos>NumRecord){
				PlayerPrefs.SetInt("Record",puntos);
				RecordTxt.text = "New Record";
				// Sonido
				GetComponent<AudioSource>().PlayOneShot(RecordSnd);
			}
			else{
				// Sonido
				GetComponent<AudioSource>().PlayOneShot(FinalSnd);
			}
			PlayerPrefs.SetInt("Puntos",puntos);
			PointsTxt.text = "Points: "+puntos.ToString();
			// Saca el completo de Admob
			GameObject.Find("GooglePlay").GetComponent("MainGui").SendMessage("SubePuntosSpider",puntos);
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		}
	}
	
	IEnumerator Impactado(){
		yield return new WaitForSeconds(0.3f);
		Impacto.SetActive(false);
		StopCoroutine(Impactado());
	}

	/// <summary>
	/// The cap starts at 6, and Conta is set to now, so the first spawn waits the full 3-second
	/// interval. The three Hombre copies from FabricaHorda don't count toward NumSpider.
	/// </summary>
	void Inicia(){

		Conta = Time.time;
		NumMax=6;
		
		pFondo.SetActive(false);
		PointsTxt.text = string.Empty;
		RecordTxt.text = string.Empty;
		Final = false;
		nivel = 0;
		ContaEscapes = 0;
		
		puntos = 0;
		Puntos.text = "0";
		sNivel.text = "0";
		
		Intervalo = 3.0f;
		Vidas = 3;
		sVidas.text = "3";

		sp1 = false;
		sp2 = false;
		sp3 = false;
		spg = false;
		spb = false;
		sph = false;
		pts_ant = 0;
		pts_vidas = 0;

		FabricaHorda();
	}

	/// <summary>
	/// Final is set and the panel shown, so Update spawns nothing until Restart.
	/// </summary>
	void Start () {

		PanelGameover.SetActive(true);

		pFondo.SetActive(true);
		PointsTxt.text = string.Empty;
		RecordTxt.text = string.Empty;
		Final = true;
		MuestraAnuncio();

		sp1 = false;
		sp2 = false;
		sp3 = false;
		spg = false;
		spb = false;
		sph = false;
		pts_ant = 0;
		pts_vidas = 0;
	}

	void MuestraAnuncio(){
		StartCoroutine(AnuncioRet());
	}

	IEnumerator AnuncioRet(){
		yield return new WaitForSeconds(1.5f);
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		StopCoroutine(AnuncioRet());
	}

	/// <summary>
	/// Three Hombre copies go to x 20 at z 6, 2.22 and -5, keeping the prefab's y.
	/// </summary>
	void FabricaHorda(){

		GameObject hombre = Instantiate(Hombre);
		Vector3 pos=hombre.transform.position;
		pos.z = 6;
		pos.x = 20;
		hombre.transform.position=pos;
		
		hombre = Instantiate(Hombre);
		pos=hombre.transform.position;
		pos.z = 2.22f;
		pos.x = 20;
		hombre.transform.position=pos;

		hombre = Instantiate(Hombre);
		pos=hombre.transform.position;
		pos.z = -5;
		pos.x = 20;
		hombre.transform.position=pos;
	}

	void Update () {

		// With the panel hidden, Escape sends MuestraCompleto; with it shown, it quits. Either way
		// it forces the game-over state without QuitaVida's record save.
		if( Input.GetKeyUp(KeyCode.Escape) )
		{
			if( !PanelGameover.activeSelf ){
				GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
			}
			else
			{
				Debug.Log("Sale.... por esc");
				Salir();
			}
			pFondo.SetActive(true);
			PanelGameover.GetComponent<CPanel>().Muestra(true);
			Final= true;
			Vidas = 0;
		}

		if(Final)
		{
			return;
		}

		// The interval shrinks 0.007 seconds per second, so from 3.0 it takes about 407 seconds to
		// fall under 0.15. It then jumps to 0.25 and the cap rises by one, again about every 14
		// seconds after that; a cap past 12 wraps to 8.
		Intervalo -=0.007f * Time.deltaTime;
		if(Intervalo<0.15f){
			Intervalo=0.25f;
			NumMax++;
			if(NumMax>12)
			{
				NumMax=8;
			}
		}

		if ( Time.time-Conta > Intervalo && Time.timeSinceLevelLoad>1.0f && NumSpider < NumMax && !Final){


			GameObject spider;

			// During each tenth whole second since load (10.0 to 10.99, 20.0 to 20.99) an
			// uncounted Hombre spawns instead.
			if( Mathf.FloorToInt(Time.timeSinceLevelLoad)%10 != 0)
			{
				// Integer Random.Range excludes its maximum, so a car has a 1 in 20 chance per
				// spawn, at most once every 10 seconds.
				if( (Time.time-tcoche>10) && ( Random.Range(0,20) == 8 ) )
				{
					Instantiate(Coche);
					tcoche = Time.time;
				}
				// Each branch rolls afresh from 0 to 9, giving Spd1 30%, Spd2 28%, Spd3 21%,
				// SpdBlanco 6.3% and SpdGordo 14.7%. Only the first of each type gets
				// MuestraCartel, and SpdGordo never does.
				if( Random.Range(0,10) > 6 ){
					spider = Instantiate(Spd1);
					if(!sp1)
					{
						spider.GetComponent<animaspider>().SendMessage("MuestraCartel",SendMessageOptions.DontRequireReceiver);
					}
					sp1 = true;
					NumSpider++;
				}
				else if(Random.Range(0,10) > 5){
					spider = Instantiate(Spd2);
					if(!sp2)
					{
						spider.GetComponent<animaspider>().SendMessage("MuestraCartel",SendMessageOptions.DontRequireReceiver);
					}
					sp2 = true;
					NumSpider++;
				}
				else if(Random.Range(0,10) > 4){
					spider = Instantiate(Spd3);
					if(!sp3)
					{
						spider.GetComponent<animaspider>().SendMessage("MuestraCartel",SendMessageOptions.DontRequireReceiver);
					}
					sp3 = true;
					NumSpider++;
				}
				else if(Random.Range(0,10) > 6){
					spider = Instantiate(SpdBlanco);
					if(!spb)
					{
						spider.GetComponent<animaspider>().SendMessage("MuestraCartel",SendMessageOptions.DontRequireReceiver);
					}
					spb = true;
					NumSpider++;
				}
				else{
					spider = Instantiate(SpdGordo);
					spg = true;
					NumSpider++;
				}
			}
			else{

				spider = Instantiate(Hombre);
			}
		
			spider.SendMessage("Velocidad",nivel,SendMessageOptions.DontRequireReceiver);

			Vector3 pos = new Vector3(Random.Range(12f,17f),0,Random.Range(-4f,4f));
			spider.transform.position = pos;
			// Sonido
			GetComponent<AudioSource>().pitch = Random.Range(0.8f,1.3f);
			GetComponent<AudioSource>().PlayOneShot(SaleBixo);


			Conta = Time.time;
		}
	}
}
