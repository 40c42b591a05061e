// Stands in for the Unity engine (not rebuilt): the frame loop, input, time and the phone's services.
// Motor is the host's side: it builds no scene itself, it runs the one the host builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

/// <summary>The engine's world: its objects, its frames and what the host passes on.</summary>
public static class Motor {
	internal static List<GameObject> objetos = new List<GameObject>();
	internal static List<(Object obj, float cuando)> destruir = new List<(Object, float)>();
	internal static List<(MonoBehaviour quien, IEnumerator rutina, float hasta)> corrutinas = new List<(MonoBehaviour, IEnumerator, float)>();
	static HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();
	internal static bool dedo, baja, sube;
	internal static Vector3 posDedo;
	/// <summary>Fingers put down while the first is held.</summary>
	internal static List<Vector3> otros = new List<Vector3>();
	internal static KeyCode? tecla;

	/// <summary>Application.Quit was called.</summary>
	public static bool Salio { get; internal set; }

	/// <summary>An empty world, its clock at zero.</summary>
	public static void Reinicia() {
		objetos.Clear();
		destruir.Clear();
		corrutinas.Clear();
		contactos.Clear();
		PlayerPrefs.datos.Clear();
		Social.marcadores.Clear();
		Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0f;
		Time.timeScale = 1f;
		dedo = baja = sube = false;
		otros.Clear();
		tecla = null;
		Salio = false;
	}

	/// <summary>An object kept out of the scene, only to be instantiated.</summary>
	public static GameObject Prefab(string nombre) => new GameObject(nombre) { prefab = true };

	/// <summary>A finger down; while one is held, a further finger.</summary>
	public static void Toca(float x, float y) {
		if (dedo) {
			otros.Add(new Vector3(x, y, 0f));
			return;
		}
		dedo = baja = true;
		posDedo = new Vector3(x, y, 0f);
	}

	public static void Mueve(float x, float y) => posDedo = new Vector3(x, y, 0f);
	public static void Suelta() => sube = true;
	public static void Suelta(KeyCode tecla) => Motor.tecla = tecla;

	/// <summary>One frame of dt seconds: Awake and Start, FixedUpdate and physics, Update, coroutines, then destruction.</summary>
	public static void Avanza(float dt) {
		Time.deltaTime = dt * Time.timeScale;
		Time.time += Time.deltaTime;
		Time.timeSinceLevelLoad += Time.deltaTime;
		List<MonoBehaviour> scripts = Activos(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
		foreach (MonoBehaviour s in scripts) {
			if (!s.iniciado && s.gameObject.EnEscena) {
				s.iniciado = true;
				Despierta(s);
				Llama(s, "Start", null);
			}
		}
		if (Time.deltaTime > 0f) {
			// FixedUpdate and the physics step run once per frame with the frame's time, whereas
			// Unity runs them on a fixed timestep, zero or several times a frame.
			Todos(scripts, "FixedUpdate");
			Fisica();
		}
		Todos(scripts, "Update");
		foreach (var c in corrutinas.ToList()) {
			if (!c.quien.gameObject.EnEscena) corrutinas.Remove(c);
			else if (Time.time >= c.hasta) {
				corrutinas.Remove(c);
				Sigue(c.quien, c.rutina);
			}
		}
		foreach (var d in destruir.Where(d => d.cuando <= Time.time).ToList()) {
			destruir.Remove(d);
			Destruye(d.obj);
		}
		objetos.RemoveAll(g => g.destruido);
		baja = false;
		if (sube) {
			dedo = sube = false;
			otros.Clear();
		}
		tecla = null;
	}

	static void Todos(List<MonoBehaviour> scripts, string metodo) {
		foreach (MonoBehaviour s in scripts) {
			if (s.iniciado && s.gameObject.EnEscena) Llama(s, metodo, null);
		}
	}

	static void Destruye(Object obj) {
		obj.destruido = true;
		if (obj is GameObject g) {
			foreach (Transform h in g.transform.hijos) Destruye(h.gameObject);
		}
	}

	/// <summary>Moves the bodies and sends OnCollisionEnter to both sides of each new contact.</summary>
	static void Fisica() {
		foreach (Rigidbody r in Activos(typeof(Rigidbody))) {
			if (r.useGravity) r.velocity.y -= 9.81f * Time.deltaTime;
			// Bodies pass straight through one another, and contacts only send messages, with none
			// of the bouncing or stopping that Unity's physics gives.
			r.transform.position += r.velocity * Time.deltaTime;
		}
		List<Collider> cajas = Activos(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
		HashSet<(Collider, Collider)> ahora = new HashSet<(Collider, Collider)>();
		foreach (Collider a in cajas.Where(c => c.GetComponent<Rigidbody>() != null)) {
			foreach (Collider b in cajas) {
				if (b.gameObject == a.gameObject || ahora.Contains((a, b)) || !a.Solapa(b)) continue;
				ahora.Add((a, b));
				ahora.Add((b, a));
				if (!contactos.Contains((a, b))) {
					a.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject, transform = b.transform }, SendMessageOptions.DontRequireReceiver);
					b.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject, transform = a.transform }, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		contactos = ahora;
	}

	internal static List<Component> Activos(Type tipo) => objetos.Where(g => g.EnEscena).SelectMany(g => g.componentes).Where(tipo.IsInstanceOfType).ToList();

	/// <summary>Awake, once, before anything else that the script runs.</summary>
	static void Despierta(MonoBehaviour s) {
		if (s.despierto) return;
		s.despierto = true;
		Llama(s, "Awake", null);
	}

	internal static bool Llama(MonoBehaviour s, string metodo, object valor) {
		MethodInfo m = s.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return false;
		m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { valor }, null);
		return true;
	}

	/// <summary>Runs the coroutine to its next yield; WaitForSeconds counts in game time.</summary>
	internal static void Sigue(MonoBehaviour quien, IEnumerator rutina) {
		if (rutina.MoveNext()) {
			float espera = rutina.Current is WaitForSeconds w ? w.segundos : 0f;
			corrutinas.Add((quien, rutina, Time.time + espera));
		}
	}

	/// <summary>Copies a whole object as Instantiate does: children, components and their serialized fields.</summary>
	internal static GameObject Clona(GameObject original) {
		Dictionary<Object, Object> mapa = new Dictionary<Object, Object>();
		GameObject copia = Clona(original, null, mapa);
		copia.name += "(Clone)";
		foreach (var par in mapa.Where(p => p.Key is MonoBehaviour)) {
			for (Type t = par.Key.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Lists and arrays other than Object[] stay shared with the original, whereas
					// Unity's serialization gives the copy its own.
					if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(par.Value, Apunta(f.GetValue(par.Key), mapa));
				}
			}
		}
		foreach (MonoBehaviour s in mapa.Values.OfType<MonoBehaviour>().Where(s => s.gameObject.EnEscena).ToList()) Despierta(s);
		return copia;
	}

	static GameObject Clona(GameObject original, Transform padre, Dictionary<Object, Object> mapa) {
		GameObject copia = new GameObject(original.name) { tag = original.tag, activo = original.activo };
		mapa[original] = copia;
		mapa[original.transform] = copia.transform;
		copia.transform.parent = padre;
		copia.transform.localPosition = original.transform.localPosition;
		copia.transform.localRotation = original.transform.localRotation;
		copia.transform.localScale = original.transform.localScale;
		foreach (Component c in original.componentes.Skip(1)) {
			Component nuevo = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.Clona();
			nuevo.gameObject = copia;
			copia.componentes.Add(nuevo);
			mapa[c] = nuevo;
		}
		foreach (Transform h in original.transform.hijos) Clona(h.gameObject, copia.transform, mapa);
		return copia;
	}

	/// <summary>What pointed inside the original points at the copy's own.</summary>
	static object Apunta(object valor, Dictionary<Object, Object> mapa) {
		if (valor is Object o && mapa.TryGetValue(o, out Object propio)) return propio;
		if (valor is Object[] tabla) {
			Object[] copia = (Object[])tabla.Clone();
			for (int i = 0; i < copia.Length; i++) copia[i] = (Object)Apunta(copia[i], mapa);
			return copia;
		}
		return valor;
	}
}

public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
	public static float timeSinceLevelLoad { get; internal set; }
	public static float timeScale = 1f;
}

public enum KeyCode { Escape }

public struct Touch {
	public Vector3 position;
}

/// <summary>As on a phone: the first finger also drives the mouse.</summary>
public static class Input {
	public static int touchCount => touches.Length;
	public static Touch[] touches => Motor.dedo ? Motor.otros.Prepend(Motor.posDedo).Select(p => new Touch { position = p }).ToArray() : new Touch[0];
	public static Vector3 mousePosition => Motor.posDedo;
	/// <summary>
	/// The button number is ignored, and every button reports the single finger.
	/// </summary>
	public static bool GetMouseButtonDown(int button) => Motor.baja;
	public static bool GetMouseButtonUp(int button) => Motor.sube;
	/// <summary>
	/// Only Escape exists, and it is up just for the frame after Suelta(KeyCode).
	/// </summary>
	public static bool GetKeyUp(KeyCode key) => Motor.tecla == key;
}

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
}

public static class Handheld {
	public static void Vibrate() => Console.WriteLine("Vibrate");
}

public static class Application {
	public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

	public static void Quit() {
		Console.WriteLine("Quit");
		// This only prints and sets Salio; the frame keeps running and the host's loop stops
		// afterwards, whereas a built Unity player closes.
		Motor.Salio = true;
	}
}

public static class PlayerPrefs {
	/// <summary>
	/// Values are kept only in memory and cleared by Reinicia, so nothing persists between runs,
	/// unlike Unity's stored prefs.
	/// </summary>
	internal static Dictionary<string, int> datos = new Dictionary<string, int>();

	public static int GetInt(string key) => datos.GetValueOrDefault(key);
	public static void SetInt(string key, int value) => datos[key] = value;
}

/// <summary>Stands in for the Google Play Games service: keeps each leaderboard's best score.</summary>
public static class Social {
	internal static Dictionary<string, long> marcadores = new Dictionary<string, long>();

	public static void ReportScore(long score, string board, Action<bool> callback) {
		// The report always succeeds at once, calling back with true before it returns, with no
		// sign-in or network.
		marcadores[board] = Math.Max(score, marcadores.GetValueOrDefault(board));
		callback(true);
	}

	public static void ShowLeaderboardUI() {
		Console.WriteLine("Leaderboards:");
		foreach (var m in marcadores) Console.WriteLine("  " + m.Key + ": " + m.Value);
	}
}

}
