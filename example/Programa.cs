/*
 * Runs the game as a console program. It builds the scene and prints a text screen, then turns
 * each typed line into finger, key or button input and advances 1/30 s frames until input ends or
 * the game quits. Ejecuta parses and dispatches each line, Corre advances frames, and Pantalla
 * reads the manager's texts and panels and the live scripted objects.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Starts the game and plays it from typed commands, one a line, printing the screen after each.
/// </summary>
public static class Programa {

	/// <summary>
	/// A wait of 1 s becomes Math.Round(1 / (1/30)) = 30 frames.
	/// </summary>
	public const float Fotograma = 1f / 30f;
	/// <summary>
	/// Only these manager method names can be pressed, and any other name is reported as unknown.
	/// </summary>
	static readonly string[] Botones = { "Restart", "BtonPausa", "Marcadores", "MasJuegos", "BtnRate", "Salir", "OcultaHierba" };

	static void Main(){
		Escena.Construye();
		Console.WriteLine(Pantalla());
		string linea;
		while(!Motor.Salio && (linea = Console.ReadLine()) != null){
			Ejecuta(linea);
			Console.WriteLine(Pantalla());
		}
	}

	/// <summary>
	/// wait S | tap X Z | swipe X1 Z1 X2 Z2 | press NAME | back. Points are on the ground.
	/// </summary>
	public static void Ejecuta(string linea){
		string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// An argument that is not an invariant-culture number becomes NaN, so Numeros rejects the
		// whole line; "1,5" fails this way.
		float[] n = p.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		// This holds only for exactly cuantos arguments that are all numbers, so "tap 3 4 5"
		// fails.
		bool Numeros(int cuantos) => n.Length == cuantos && !n.Any(float.IsNaN);
		switch(p.FirstOrDefault()){
			case null:
				break;
			case "wait" when Numeros(1):
				Corre((int)Math.Round(n[0] / Fotograma));
				break;
			// The finger is down for one frame and released in the next, and that second frame is
			// where GetMouseButtonUp is true.
			case "tap" when Numeros(2):
				Motor.Toca(n[0], n[1]);
				Corre(1);
				Motor.Suelta();
				Corre(1);
				break;
			case "swipe" when Numeros(4):
				Motor.Toca(n[0], n[1]);
				Corre(1);
				// The finger moves in six equal steps, one frame each: "swipe 0 0 6 12" passes
				// (1,2), (2,4) and so on up to (6,12).
				for(int i=1;i<=6;i++){
					Motor.Mueve(n[0] + (n[2]-n[0])*i/6f, n[1] + (n[3]-n[1])*i/6f);
					Corre(1);
				}
				Motor.Suelta();
				Corre(1);
				break;
			case "press" when p.Length == 2 && Botones.Contains(p[1]):
				GameObject gm = GameObject.Find("GameManager");
				// Restart is the panel's play button, which also hides the panel.
				if(p[1] == "Restart") gm.GetComponent<manager>().PanelGameover.GetComponent<CPanel>().Muestra(false);
				gm.SendMessage(p[1]);
				break;
			case "back" when p.Length == 1:
				// Escape counts as released for the next frame only, because Avanza clears the key
				// at the end of that frame.
				Motor.Suelta(KeyCode.Escape);
				Corre(1);
				break;
			default:
				Console.WriteLine("unknown command or missing number: " + linea);
				break;
		}
	}

	static void Corre(int fotogramas){
		// The loop stops early once the game quits, so no frame runs after Quit.
		for(int i=0;i<fotogramas && !Motor.Salio;i++){
			Motor.Avanza(Fotograma);
		}
	}

	static string Ve(GameObject g){
		return g.activeSelf ? "shown" : "hidden";
	}

	public static string Pantalla(){
		manager m = GameObject.Find("GameManager").GetComponent<manager>();
		StringBuilder s = new StringBuilder();
		s.AppendLine($"points {m.Puntos.text}  lives {m.sVidas.text}  level {m.sNivel.text}  record \"{m.RecordTxt.text}\"  \"{m.PointsTxt.text}\"");
		s.AppendLine($"panel {Ve(m.PanelGameover)}  background {Ve(m.pFondo)}  impact {Ve(m.Impacto)}  grass {Ve(m.Hierba)}  light {(m.Luz.GetComponent<Light>().enabled ? "on" : "off")}");
		foreach(Type tipo in new[] { typeof(animaspider), typeof(spidergordo), typeof(animacorrupto), typeof(animacoche), typeof(experience) }){
			foreach(Component c in UnityEngine.Object.FindObjectsOfType(tipo)){
				GameObject cartel = c is animaspider a ? a.Cartel : c is spidergordo g ? g.Cartel : null;
				Vector3 pos = c.transform.position;
				// Positions use one decimal and a dot, whatever the machine's culture.
				s.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} x {1:0.0} z {2:0.0}{3}", c.name, pos.x, pos.z, cartel && cartel.activeSelf ? " (sign)" : ""));
			}
		}
		s.Append($"stains {UnityEngine.Object.FindObjectsOfType(typeof(manchasuelo)).Length}  flies {UnityEngine.Object.FindObjectsOfType(typeof(FlyBehav)).Length}");
		return s.ToString();
	}
}
