// Stands in for the Unity engine (not rebuilt): objects, components, scripts and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class SerializeField : Attribute {}

public class WaitForSeconds {
	internal float segundos;
	public WaitForSeconds(float seconds) { segundos = seconds; }
}

public class Object {
	internal bool destruido;
	public virtual string name { get; set; }
	internal virtual bool Destruido => destruido;

	public static implicit operator bool(Object o) => o != null && !o.Destruido;

	/// <summary>
	/// In this stub only a GameObject can be copied: a component fails the cast and throws, while
	/// Unity copies the component's object and returns the matching component of the copy.
	/// </summary>
	public static T Instantiate<T>(T original) where T : Object => (T)(Object)Motor.Clona((GameObject)(Object)original);

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject copia = Motor.Clona((GameObject)original);
		copia.transform.position = position;
		copia.transform.rotation = rotation;
		return copia;
	}

	/// <summary>Takes effect at the end of the frame in which it falls due, in game time.</summary>
	public static void Destroy(Object obj, float t = 0f) => Motor.destruir.Add((obj, Time.time + t));

	public static Object[] FindObjectsOfType(Type type) {
		List<Component> lista = Motor.Activos(type);
		Array tabla = Array.CreateInstance(type, lista.Count);
		for (int i = 0; i < lista.Count; i++) tabla.SetValue(lista[i], i);
		return (Object[])tabla;
	}
}

public class GameObject : Object {
	internal List<Component> componentes = new List<Component>();
	internal bool activo = true, prefab;
	public string tag = "Untagged";
	public Transform transform { get; }

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Motor.objetos.Add(this);
	}

	public bool activeSelf => activo;
	/// <summary>
	/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's scripts.
	/// </summary>
	public void SetActive(bool value) => activo = value;

	/// <summary>Alive, active with its parents, and not part of a prefab.</summary>
	internal bool EnEscena => !destruido && activo && (transform.padre == null ? !prefab : transform.padre.gameObject.EnEscena);

	public T AddComponent<T>() where T : Component, new() {
		T c = new T { gameObject = this };
		componentes.Add(c);
		return c;
	}

	public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
	public Component GetComponent(string type) => componentes.FirstOrDefault(c => c.GetType().Name == type);

	public static GameObject Find(string name) => Motor.objetos.FirstOrDefault(g => g.EnEscena && g.name == name);

	public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

	/// <summary>Calls the method, public or private, on every script of the object.</summary>
	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		bool recibido = false;
		foreach (MonoBehaviour s in componentes.OfType<MonoBehaviour>().ToList()) {
			recibido |= Motor.Llama(s, methodName, value);
		}
		// This stub throws when no script takes the message; Unity instead logs an error and
		// carries on.
		if (!recibido && options == SendMessageOptions.RequireReceiver) {
			throw new MissingMethodException(name, methodName);
		}
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	internal override bool Destruido => gameObject.destruido;

	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public Component GetComponent(string type) => gameObject.GetComponent(type);
	public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);

	/// <summary>Instantiate's copy of an engine component.</summary>
	internal virtual Component Clona() => (Component)MemberwiseClone();
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool iniciado, despierto;

	public void StartCoroutine(IEnumerator routine) => Motor.Sigue(this, routine);
	public void StopCoroutine(IEnumerator routine) => Motor.corrutinas.RemoveAll(c => c.rutina == routine);
}

public class Transform : Component {
	internal Transform padre;
	internal List<Transform> hijos = new List<Transform>();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1f, 1f, 1f);

	/// <summary>A new parent keeps the world position and rotation.</summary>
	public Transform parent {
		get => padre;
		// The local scale is left as it was, whereas Unity also adjusts it to keep the world
		// scale.
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			padre?.hijos.Remove(this);
			padre = value;
			padre?.hijos.Add(this);
			position = p;
			rotation = r;
		}
	}

	Vector3 AlMundo(Vector3 p) {
		p = localPosition + localRotation * Vector3.Scale(localScale, p);
		return padre == null ? p : padre.AlMundo(p);
	}

	Vector3 AlLocal(Vector3 p) {
		if (padre != null) p = padre.AlLocal(p);
		p = Quaternion.Inverse(localRotation) * (p - localPosition);
		return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
	}

	public Vector3 position {
		get => padre == null ? localPosition : padre.AlMundo(localPosition);
		set => localPosition = padre == null ? value : padre.AlLocal(value);
	}

	public Quaternion rotation {
		get => padre == null ? localRotation : padre.rotation * localRotation;
		set => localRotation = padre == null ? value : Quaternion.Inverse(padre.rotation) * value;
	}

	public Vector3 localEulerAngles {
		get => localRotation.eulerAngles;
		set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
	}

	public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);

	public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
	public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
	public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
}

}
