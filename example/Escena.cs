/*
 * Builds the game's world for the console host: a downward-looking camera, a ground box that tap
 * rays hit, the named objects the scripts look for, the GameManager with its texts, panels and
 * sounds, and the prefabs held in its fields. Construye empties the world first and then wires
 * every prefab field, so all creature scripts share one stain prefab and one splash prefab.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scene that Unity would load: the objects and prefabs that the scripts
/// find and instantiate. Art and sounds are blank placeholders.
/// </summary>
public static class Escena {

	/// <summary>
	/// Builds the scene in an empty world and runs its first frame, in which manager starts.
	/// </summary>
	public static manager Construye(){
		// This must come first: it clears objects, pending destroys, coroutines, saved ints and
		// leaderboard scores left by any earlier build, and it sets the clock to zero.
		Motor.Reinicia();
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject suelo = new GameObject("Suelo");
		// The box is centred at y -0.1 with height 0.2, so its top is at y 0, and a downward ray
		// hits it for any x in -150..150 and z in -30..30.
		suelo.AddComponent<BoxCollider>().size = new Vector3(300f, 0.2f, 60f);
		suelo.transform.position = new Vector3(0f, -0.1f, 0f);
		new GameObject("player").transform.position = new Vector3(-14f, 20f, 0f);
		new GameObject("publicidadadmob").AddComponent<Menu>();
		new GameObject("GooglePlay").AddComponent<MainGui>();
		GameObject lineas = new GameObject("Lineas");
		lineas.AddComponent<LineRenderer>();
		lineas.AddComponent<dibujalineas>().lineMat = new Material { name = "Linea" };

		GameObject gm = new GameObject("GameManager");
		gm.AddComponent<AudioSource>();
		manager m = gm.AddComponent<manager>();
		// The screen starts at 0 points, 3 lives, level 0 and two empty record lines, which are
		// the five texts that Pantalla prints.
		m.Puntos = Texto("Puntos", "0");
		m.sVidas = Texto("sVidas", "3");
		m.sNivel = Texto("sNivel", "0");
		m.RecordTxt = Texto("RecordTxt", "");
		m.PointsTxt = Texto("PointsTxt", "");
		m.PanelGameover = new GameObject("PanelGameover");
		// The host's Restart command hides the panel through this CPanel.
		m.PanelGameover.AddComponent<CPanel>();
		m.pFondo = new GameObject("pFondo");
		m.Impacto = new GameObject("Impacto");
		// It starts inactive, so the first screen shows the impact as hidden.
		m.Impacto.SetActive(false);
		m.Luz = new GameObject("Luz");
		m.Luz.AddComponent<Light>();
		m.Hierba = new GameObject("Hierba");
		m.LevelUpSnd = Sonido("LevelUp");
		m.FinalSnd = Sonido("Final");
		m.SinLuzSnd = Sonido("SinLuz");
		m.QuitaVidaSnd = Sonido("QuitaVida");
		m.SaleBixo = Sonido("SaleBixo");
		m.RecordSnd = Sonido("Record");
		m.sndCombo = Sonido("Combo");

		// Every creature script below gets these same two objects as its stain and splash.
		GameObject mancha = Mancha();
		GameObject salpica = Motor.Prefab("Salpica");
		m.Spd1 = Arania("Spd1", mancha, salpica);
		m.Spd2 = Arania("Spd2", mancha, salpica);
		m.Spd3 = Arania("Spd3", mancha, salpica);
		m.SpdBlanco = Arania("ZombieBl", mancha, salpica);

		// The big spider shares the arania tag but gets a 3 x 1.5 x 3 box, an Attack clip and
		// spidergordo instead of animaspider.
		GameObject gordo = Bicho("SpdGordo", "arania", new Vector3(3f, 1.5f, 3f), "walk", "Attack");
		spidergordo sg = gordo.AddComponent<spidergordo>();
		sg.Mancha = mancha;
		sg.Salpica = salpica;
		sg.Pisado = Sonido("Pisado");
		sg.Cartel = Cartel(gordo);
		sg.ManchaPantalla = Motor.Prefab("ManchaPantalla");
		// ManchaPantalla is a separate prefab, not a child of the big spider, and carries the
		// renderer, sound source and animamancha that the spider's field points to.
		sg.ManchaPantalla.AddComponent<MeshRenderer>().material = new Material { name = "ManchaPantalla" };
		sg.ManchaPantalla.AddComponent<AudioSource>();
		animamancha am = sg.ManchaPantalla.AddComponent<animamancha>();
		am.manchaimg = new Texture { name = "manchaimg" };
		am.explodeSound = Sonido("explode");
		m.SpdGordo = gordo;

		m.Hombre = Bicho("Hombre", "persona", new Vector3(1f, 2f, 1f), "walk", "down_20_p", "down_21");
		animacorrupto ac = m.Hombre.AddComponent<animacorrupto>();
		ac.Mancha = mancha;
		ac.Salpica = salpica;
		ac.Pisado = Sonido("Pisado");

		m.Coche = Motor.Prefab("Coche");
		m.Coche.transform.position = new Vector3(40f, 0f, 0f);
		// It faces -x like the creatures; with gravity off, physics moves it only by a velocity
		// that a script gives it.
		m.Coche.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		m.Coche.AddComponent<Rigidbody>().useGravity = false;
		m.Coche.AddComponent<BoxCollider>().size = new Vector3(8f, 2f, 4f);
		animacoche coche = m.Coche.AddComponent<animacoche>();
		coche.Ruedas = new GameObject[4];
		for(int i=0;i<4;i++){
			// Even i gives x -1 and odd i gives x 1; i of 0 and 1 sit at z -2.5, and i of 2 and 3
			// at z 2.5, so i = 3 gives (1, 0.5, 2.5).
			coche.Ruedas[i] = Hijo(m.Coche, "Rueda", new Vector3(i%2==0 ? -1f : 1f, 0.5f, i<2 ? -2.5f : 2.5f));
		}

		m.MonedaComb = Motor.Prefab("MonedaComb");
		// This body keeps gravity, so a copy placed in the scene falls, gaining 9.81 units per
		// second of downward speed each second.
		m.MonedaComb.AddComponent<Rigidbody>();
		m.MonedaComb.AddComponent<AudioSource>();
		m.MonedaComb.AddComponent<experience>().Beep = Sonido("Beep");

		// Prefabs are kept out of the scene, so this frame gives them no Awake or Start.
		Motor.Avanza(Programa.Fotograma);
		return m;
	}

	static Text Texto(string nombre, string texto){
		Text t = new GameObject(nombre).AddComponent<Text>();
		t.text = texto;
		return t;
	}

	static AudioClip Sonido(string nombre){
		return new AudioClip { name = nombre };
	}

	static GameObject Hijo(GameObject padre, string nombre, Vector3 pos){
		GameObject hijo = new GameObject(nombre);
		hijo.transform.parent = padre.transform;
		hijo.transform.localPosition = pos;
		return hijo;
	}

	/// <summary>
	/// The creature's sign, hidden until MuestraCartel.
	/// </summary>
	static GameObject Cartel(GameObject bicho){
		// The sign sits two units above the creature; Pantalla adds "(sign)" to the creature's
		// line once the sign is active.
		GameObject cartel = Hijo(bicho, "Cartel", new Vector3(0f, 2f, 0f));
		cartel.SetActive(false);
		return cartel;
	}

	/// <summary>
	/// A creature's prefab facing -x: the scripts move it along its own z.
	/// </summary>
	static GameObject Bicho(string nombre, string tag, Vector3 caja, params string[] clips){
		GameObject bicho = Motor.Prefab(nombre);
		bicho.tag = tag;
		bicho.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		bicho.AddComponent<AudioSource>();
		bicho.AddComponent<CapsuleCollider>().size = caja;
		Animation anim = bicho.AddComponent<Animation>();
		foreach(string clip in clips){
			// Clips are added by name only, with no clip object, and the name is all that
			// Animation.Play checks here.
			anim.AddClip(null, clip);
		}
		return bicho;
	}

	static GameObject Arania(string nombre, GameObject mancha, GameObject salpica){
		GameObject arania = Bicho(nombre, "arania", new Vector3(2f, 1f, 2f), "walk");
		animaspider s = arania.AddComponent<animaspider>();
		s.Mancha = mancha;
		s.Salpica = salpica;
		s.Pisado = Sonido("Pisado");
		s.Cartel = Cartel(arania);
		return arania;
	}

	/// <summary>
	/// The floor stain, with three flies on it.
	/// </summary>
	static GameObject Mancha(){
		GameObject mancha = Motor.Prefab("Mancha");
		mancha.AddComponent<MeshRenderer>().material = new Material { name = "Mancha" };
		mancha.AddComponent<manchasuelo>();
		for(int i=0;i<3;i++){
			// Three flies sit at x -1, 0 and 1 along the stain, 0.5 above it.
			GameObject mosca = Hijo(mancha, "Mosca", new Vector3(i-1f, 0.5f, 0f));
			mosca.AddComponent<Rigidbody>().useGravity = false;
			mosca.AddComponent<AudioSource>();
			mosca.AddComponent<FlyBehav>();
			mosca.AddComponent<FlyWings>().wings = Hijo(mosca, "Alas", Vector3.zero).transform;
		}
		return mancha;
	}
}
