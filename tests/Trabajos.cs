/*
 * Drives each game job through text commands and asserts on the manager's texts, object counts,
 * console lines and light state. Every test starts from the fresh scene the base class builds and
 * usually presses Restart to leave the game-over panel. It then advances game time with wait
 * commands, so that each check falls on one side or the other of a timed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, in its order.
/// </summary>
public class Trabajos : Partida {

	[Fact]
	public void Inicio_PanelSinBichosYAnuncio(){
		Assert.True(m.PanelGameover.activeSelf && m.pFondo.activeSelf);
		// The full-screen ad is expected between 1.4 s and 1.6 s, so the two waits bracket its
		// moment, and counting console lines shows it printed exactly once.
		E("wait 1.4");
		Assert.Equal(0, Veces("Ad: full screen"));
		E("wait 0.2");
		Assert.Equal(1, Veces("Ad: full screen"));
		// With the panel up, five more seconds are expected to bring neither spiders nor people.
		E("wait 5");
		Assert.Equal(0, Arañas + Cuantos(typeof(animacorrupto)));
	}

	[Fact]
	public void Restart_EmpiezaConHordaDeTres(){
		E("press Restart", "wait 0.5");
		Assert.Equal(new[] { "0", "3", "0" }, new[] { m.Puntos.text, m.sVidas.text, m.sNivel.text });
		Assert.False(m.PanelGameover.activeSelf || m.pFondo.activeSelf);
		Component[] gente = (Component[])UnityEngine.Object.FindObjectsOfType(typeof(animacorrupto));
		Assert.Equal(3, gente.Length);
		// Half a second in, all three people of the opening horde are expected left of x 17.
		Assert.All(gente, g => Assert.True(g.transform.position.x < 17f));
		// Spiders that go after a game over free their places: six games ended with one on the
		// street still let the next game spawn.
		for(int i=0;i<6;i++){
			E("wait 3.5", "back", "wait 11.5", "press Restart");
		}
		E("wait 3.5");
		Assert.NotEqual(0, Arañas);
	}

	[Fact]
	public void Aparecen_CincoClasesPersonaYCoche(){
		E("press Restart");
		HashSet<string> vistos = new HashSet<string>();
		HashSet<Component> conCartel = new HashSet<Component>();
		// Ninety half-second steps sample 45 s of play, and no sample may hold more than six
		// spiders.
		for(int i=0;i<90;i++){
			E("wait 0.5");
			Component[] arañas = UnityEngine.Object.FindObjectsOfType(typeof(animaspider)).Concat(UnityEngine.Object.FindObjectsOfType(typeof(spidergordo))).Cast<Component>().ToArray();
			Assert.True(arañas.Length <= 6);
			foreach(Component a in arañas){
				vistos.Add(a.name);
				// Over the run, four signed spiders are expected, each with a different prefab
				// name.
				if(a is animaspider s && s.Cartel.activeSelf) conCartel.Add(a);
			}
			if(Cuantos(typeof(animacoche)) > 0) vistos.Add("Coche");
			// People seen before 9 s, while the opening horde may still be crossing, are not
			// counted.
			if(Time.time > 9f && Cuantos(typeof(animacorrupto)) > 0) vistos.Add("Hombre");
		}
		Assert.Superset(new HashSet<string> { "Spd1(Clone)", "Spd2(Clone)", "Spd3(Clone)", "ZombieBl(Clone)", "SpdGordo(Clone)", "Hombre", "Coche" }, vistos);
		Assert.Equal(4, conCartel.Count);
		Assert.Equal(4, conCartel.Select(a => a.name).Distinct().Count());
	}

	[Fact]
	public void Tocar_AplastaAraniaYLaBlancaApagaLaLuz(){
		E("press Restart");
		GameObject a = TocaUno(m.Spd1);
		Assert.Equal("2", m.Puntos.text);
		// A crushed spider is flattened to 0.3 in height and leaves one ground stain and a splash.
		Assert.Equal(0.3f, a.transform.localScale.y);
		Assert.Equal(1, Cuantos(typeof(manchasuelo)));
		Assert.True(GameObject.Find("Salpica(Clone)"));
		E("wait 1");
		// Within a second it sinks below the ground, and by 2.3 s it is destroyed.
		Assert.True(a.transform.position.y < 0f);
		E("wait 1.3");
		Assert.False(a);
		TocaUno(m.SpdBlanco);
		// The white spider adds 4 points, for 6 after the first 2, and puts the light out for 5 s.
		Assert.Equal("6", m.Puntos.text);
		Assert.False(Luz);
		E("wait 5");
		Assert.True(Luz);
	}

	[Fact]
	public void Gorda_ManchaLaPantallaYVibra(){
		E("press Restart");
		TocaUno(m.SpdGordo);
		Assert.Equal("2", m.Puntos.text);
		Assert.Equal(1, Veces("Vibrate"));
		Transform mancha = GameObject.Find("ManchaPantalla(Clone)").transform;
		float escala = mancha.localScale.x, x = mancha.position.x;
		// Within 0.3 s the fat spider's screen stain has grown and drifted left, and 4.3 s after
		// the crush it is gone.
		E("wait 0.3");
		Assert.True(mancha.localScale.x > escala && mancha.position.x < x);
		E("wait 4");
		Assert.False(mancha);
		// A second finger, put down while the first is held, crushes it too.
		Pon(m.SpdGordo);
		// Each touch is followed by one frame of Programa.Fotograma; the first lands at x 20,
		// clear of the spider at the origin, and stays down while the second touches the spider.
		Motor.Toca(20f, 0f);
		Motor.Avanza(Programa.Fotograma);
		Motor.Toca(0f, 0f);
		Motor.Avanza(Programa.Fotograma);
		Assert.Equal("4", m.Puntos.text);
	}

	[Fact]
	public void Escapes_RestanPuntoYElQuintoUnaVida(){
		E("press Restart");
		TocaUno(m.Spd1);
		for(int i=0;i<4;i++){
			// Four spiders placed near the left edge escape within 0.2 s, leaving points at 0 and
			// lives at 3; the fifth escape, a fat spider, then costs a life.
			Pon(m.Spd1, -29.5f);
		}
		E("wait 0.2");
		Assert.Equal(new[] { "0", "3" }, new[] { m.Puntos.text, m.sVidas.text });
		Pon(m.SpdGordo, -29.9f);
		E("wait 0.2");
		Assert.Equal("2", m.sVidas.text);
		// Crushed late in its 10 s, a spider does not escape as well when they run out.
		E("back");
		// Placed at x 100, the spider is still on the street 8.5 s in and is tapped where it then
		// stands; an unchanged Vibrate count over the next 2 s is the sign that it was not also
		// taken as an escape.
		GameObject tarde = Pon(m.Spd1, 100f);
		E("wait 8.5");
		Vector3 p = tarde.transform.position;
		int vibra = Veces("Vibrate");
		// Invariant formatting gives the tap command a dot as decimal separator under any culture.
		E(FormattableString.Invariant($"tap {p.x} {p.z}"), "wait 2");
		Assert.Equal(vibra, Veces("Vibrate"));
	}

	[Fact]
	public void TocarPersona_CaeYCuestaUnaVida(){
		E("press Restart");
		Animation anim = TocaUno(m.Hombre).GetComponent<Animation>();
		// A tapped person plays one of two fall animations, costs a life and shows the impact
		// overlay for less than 0.3 s.
		Assert.True(anim.IsPlaying("down_20_p") || anim.IsPlaying("down_21"));
		Assert.Equal("2", m.sVidas.text);
		Assert.True(m.Impacto.activeSelf);
		E("wait 0.3");
		Assert.False(m.Impacto.activeSelf);
	}

	[Fact]
	public void Personas_CruzanYSeVanSinCoste(){
		E("press Restart", "wait 1");
		Component[] gente = (Component[])UnityEngine.Object.FindObjectsOfType(typeof(animacorrupto));
		// After 1 s every person is left of x 14, and by 10 s all have been destroyed without
		// costing a life.
		Assert.All(gente, g => Assert.True(g.transform.position.x < 14f));
		E("wait 9");
		Assert.All(gente, g => Assert.False(g));
		Assert.Equal("3", m.sVidas.text);
	}

	[Fact]
	public void Coche_AplastaAraniaYSalvaPersona(){
		E("press Restart");
		Pon(m.Spd1);
		GameObject persona = Pon(m.Hombre, -10f);
		Pon(m.Coche, 20f);
		// Within 1.5 s, a car from x 20 is expected to crush the spider at the origin for 2 points
		// and to remove the person at x -10 with no life lost.
		E("wait 1.5");
		Assert.Equal(new[] { "2", "3" }, new[] { m.Puntos.text, m.sVidas.text });
		Assert.False(persona);
	}

	[Fact]
	public void Linea_ConTresMuertesDaComboYMoneda(){
		E("press Restart");
		Pon(m.Spd1);
		Pon(m.Spd1, -3f);
		Pon(m.Spd1, -6f);
		E("swipe 0 0 -12 0");
		LineRenderer linea = GameObject.Find("Lineas").GetComponent<LineRenderer>();
		// While the swipe is drawn, the line has more than two points and the three kills already
		// give 6; 0.6 s later the line is cleared and the combo has added 3, and a second after
		// that the coin adds 1 more.
		Assert.True(linea.positionCount > 2);
		Assert.Equal("6", m.Puntos.text);
		E("wait 0.6");
		Assert.Equal(0, linea.positionCount);
		Assert.Equal("9", m.Puntos.text);
		Assert.True(GameObject.Find("MonedaComb(Clone)"));
		E("wait 1");
		Assert.Equal("10", m.Puntos.text);
	}

	[Fact]
	public void Nivel_PasadosDoscientosYVidaCadaQuinientos(){
		E("press Restart");
		// Points come straight from RecibePuntos: 200 stays at level 0, and one more reaches level
		// 1 and shows 231, 30 more than given, with six people on the street.
		m.RecibePuntos(200);
		Assert.Equal("0", m.sNivel.text);
		m.RecibePuntos(1);
		Assert.Equal(new[] { "1", "231" }, new[] { m.sNivel.text, m.Puntos.text });
		Assert.Equal(6, Cuantos(typeof(animacorrupto)));
		string[] vidas = { "3", "4", "4", "4", "5" };
		// Each grant of 201 passes another level, up to level 6, and over these grants lives are
		// expected to rise only twice.
		foreach(string v in vidas){
			m.RecibePuntos(201);
			Assert.Equal(v, m.sVidas.text);
		}
		Assert.Equal("6", m.sNivel.text);
		// What comes now takes the level's speed, sent to it as soon as it is made.
		GameObject persona = Pon(m.Hombre, 10f);
		persona.SendMessage("Velocidad", 6);
		E("wait 0.5");
		// Sent speed 6, a person placed at x 10 is expected past 0 within half a second.
		Assert.True(persona.transform.position.x < 0f);
		E("wait 5.6");
		Transform araña = ((Component)UnityEngine.Object.FindObjectsOfType(typeof(animaspider))[0]).transform;
		float x = araña.position.x;
		E("wait 0.5");
		// About six seconds later, the first spider found must cover more than 10 units leftward
		// in 0.5 s.
		Assert.True(x - araña.position.x > 10f);
	}

	[Fact]
	public void Final_PuntosRecordMarcadorYAnuncio(){
		// The 2 s wait lets the start ad show first, so the ad after game over is the second.
		E("wait 2", "press Restart");
		TocaUno(m.Spd1);
		for(int i=0;i<3;i++){
			// Three tapped people take the three lives and end the game on the 2 points of the one
			// crushed spider.
			TocaUno(m.Hombre);
		}
		Assert.True(m.PanelGameover.activeSelf);
		Assert.Equal(new[] { "Points: 2", "New Record" }, new[] { m.PointsTxt.text, m.RecordTxt.text });
		Assert.Equal(2, PlayerPrefs.GetInt("Record"));
		Assert.Equal(2, Veces("Ad: full screen"));
		E("press Marcadores");
		// The leaderboard list prints each board as two spaces, its name, a colon and the score.
		Assert.Equal(1, Veces("  " + Settings.LeaderSpider + ": 2"));
	}

	[Fact]
	public void Pausa_ParaTiempoYAparicionesYDevuelveLaLuz(){
		E("press Restart", "wait 2", "press BtonPausa");
		// The pause freezes Time.time, keeps spiders from spawning for 5 s and puts the light out;
		// unpausing brings the light back, and spawns resume within 1.5 s.
		float t = Time.time;
		Assert.False(Luz);
		E("wait 5");
		Assert.Equal(t, Time.time);
		Assert.Equal(0, Arañas);
		E("press BtonPausa");
		Assert.True(Luz);
		E("wait 1.5");
		Assert.NotEqual(0, Arañas);
		// A blackout from the white spider stays as it was, its 5 s held by the pause.
		TocaUno(m.SpdBlanco);
		E("press BtonPausa", "wait 6", "press BtonPausa");
		Assert.False(Luz);
		E("wait 5");
		Assert.True(Luz);
	}

	[Fact]
	public void Atras_TerminaLaPartidaYEnElPanelSale(){
		// Back during play ends the game and shows the panel with a second ad; back again on the
		// panel quits after a second.
		E("wait 2", "press Restart", "wait 1", "back");
		Assert.True(m.PanelGameover.activeSelf && m.pFondo.activeSelf);
		Assert.Equal(2, Veces("Ad: full screen"));
		E("wait 5");
		Assert.Equal(0, Arañas);
		Assert.False(Motor.Salio);
		E("back", "wait 1");
		Assert.True(Motor.Salio);
	}

	[Fact]
	public void Menu_BotonesDelPanel(){
		E("wait 2", "press Marcadores");
		Assert.Equal(1, Veces("Leaderboards:"));
		E("press MasJuegos");
		Assert.Equal(1, Veces("OpenURL http://play.google.com/store/apps/dev?id=DEVELOPER_ID"));
		Assert.Equal(2, Veces("Ad: full screen"));
		E("press BtnRate");
		Assert.Contains("OpenURL market://details?id=", consola.ToString());
		E("press OcultaHierba");
		Assert.False(m.Hierba.activeSelf);
		E("press Salir");
		Assert.False(m.PanelGameover.activeSelf);
		// Salir hides the panel at once and quits between 0.4 s and 0.6 s later.
		E("wait 0.4");
		Assert.False(Motor.Salio);
		E("wait 0.2");
		Assert.True(Motor.Salio);
	}

	[Fact]
	public void Efectos_ManchaSeDesvaneceYMoscasSeVan(){
		E("press Restart");
		for(int i=0;i<3;i++){
			TocaUno(m.Spd1);
		}
		// Three crushes at one spot leave stains and nine flies in all.
		Material mancha = ((Component)UnityEngine.Object.FindObjectsOfType(typeof(manchasuelo))[0]).GetComponent<MeshRenderer>().material;
		Component[] moscas = (Component[])UnityEngine.Object.FindObjectsOfType(typeof(FlyBehav));
		Assert.Equal(9, moscas.Length);
		E("wait 0.8");
		// The stain stays opaque for 0.8 s and is fading by 1.3 s, while the wings' scale changes
		// as they flap.
		Assert.Equal(1f, mancha.color.a);
		Transform alas = moscas[0].GetComponent<FlyWings>().wings;
		float ala = alas.localScale.z;
		E("wait 0.5");
		Assert.True(mancha.color.a < 1f);
		Assert.NotEqual(ala, alas.localScale.z);
		Assert.All(moscas, f => Assert.NotNull(f.transform.parent));
		E("wait 2.3");
		// By 3.6 s every fly has left its parent, one to four of them buzz, and they rise; all are
		// destroyed 3.3 s later, and the stains 3 s after that.
		Assert.All(moscas, f => Assert.Null(f.transform.parent));
		Assert.InRange(moscas.Count(f => f.GetComponent<AudioSource>().isPlaying), 1, 4);
		float y = moscas[0].transform.position.y;
		E("wait 0.5");
		Assert.True(moscas[0].transform.position.y > y);
		E("wait 3.3");
		Assert.All(moscas, f => Assert.False(f));
		E("wait 3");
		Assert.Equal(0, Cuantos(typeof(manchasuelo)));
	}
}
