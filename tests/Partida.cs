using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a fresh scene, built as the program builds it and fed with its commands,
/// with the console captured.
/// </summary>
public abstract class Partida {

	protected readonly manager m;
	protected readonly StringWriter consola = new StringWriter();

	protected Partida(){
		Console.SetOut(consola);
		m = Escena.Construye();
		UnityEngine.Random.InitState(7);
	}

	protected static void E(params string[] ordenes){
		foreach(string orden in ordenes){
			Programa.Ejecuta(orden);
		}
	}

	/// <summary>
	/// Places a creature from its prefab on the ground point x, z.
	/// </summary>
	protected static GameObject Pon(GameObject prefab, float x = 0f, float z = 0f){
		GameObject g = UnityEngine.Object.Instantiate(prefab);
		g.transform.position = new Vector3(x, 0f, z);
		return g;
	}

	protected static GameObject TocaUno(GameObject prefab){
		GameObject g = Pon(prefab);
		E("tap 0 0");
		return g;
	}

	protected static int Cuantos(Type tipo){
		return UnityEngine.Object.FindObjectsOfType(tipo).Length;
	}

	protected static int Arañas => Cuantos(typeof(animaspider)) + Cuantos(typeof(spidergordo));

	protected int Veces(string linea){
		return consola.ToString().Split('\n').Count(l => l.TrimEnd() == linea);
	}

	protected bool Luz => m.Luz.GetComponent<Light>().enabled;
}
