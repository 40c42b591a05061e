// Stands in for the Unity engine (not rebuilt): the engine's components, with no renderer, sound or physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class AudioClip : Object {}
public class Texture : Object {}
public class AnimationClip : Object {}

public class Material : Object {
	public Color color = new Color(1f, 1f, 1f, 1f);
	public Texture mainTexture;

	public Material() {}
	public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
}

public class AnimationState {
	public string name;
	public float speed = 1f;
}

public class Animation : Behaviour, IEnumerable {
	List<AnimationState> estados = new List<AnimationState>();
	string actual;

	public void AddClip(AnimationClip clip, string newName) => estados.Add(new AnimationState { name = newName });

	public bool Play(string animation) {
		bool hay = estados.Any(e => e.name == animation);
		if (hay) actual = animation;
		return hay;
	}

	public void Stop() => actual = null;
	public bool IsPlaying(string name) => actual == name;
	public IEnumerator GetEnumerator() => estados.GetEnumerator();

	internal override Component Clona() {
		Animation copia = (Animation)base.Clona();
		copia.estados = estados.Select(e => new AnimationState { name = e.name, speed = e.speed }).ToList();
		return copia;
	}
}

public class AudioSource : Behaviour {
	public float pitch = 1f;
	public bool isPlaying { get; private set; }

	public void Play() => isPlaying = true;
	/// <summary>
	/// Nothing plays here, and Play marks the source as playing for good, whereas Unity's isPlaying
	/// turns false when the clip ends.
	/// </summary>
	public void PlayOneShot(AudioClip clip) {}
}

public class Light : Behaviour {}

public class Renderer : Behaviour {
	public Material material;

	/// <summary>Each copy gets its own material, as reading material does in Unity.</summary>
	internal override Component Clona() {
		Renderer copia = (Renderer)base.Clona();
		if (material != null) copia.material = new Material(material);
		return copia;
	}
}

public class MeshRenderer : Renderer {}

public class LineRenderer : Renderer {
	Vector3[] puntos = new Vector3[0];

	public int positionCount => puntos.Length;
	public void SetVertexCount(int count) => Array.Resize(ref puntos, count);
	public void SetPosition(int index, Vector3 position) => puntos[index] = position;
}

public class Camera : Behaviour {
	public static Camera main => Motor.Activos(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

	/// <summary>Looks straight down: screen point (x, y) is ground point (x, z).</summary>
	public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, 40f, position.y), new Vector3(0f, -1f, 0f));
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit {
	public Transform transform;
	public Vector3 point;
}

public class Collision {
	public GameObject gameObject;
	public Transform transform;
}

/// <summary>An axis-aligned box of the given size, centred on its object.</summary>
public class Collider : Behaviour {
	public Vector3 size = new Vector3(1f, 1f, 1f);

	/// <summary>
	/// Rotation and scale are ignored, and a CapsuleCollider is a box too, unlike Unity's oriented
	/// boxes and true capsules.
	/// </summary>
	Vector3 Min => transform.position - size * 0.5f;
	Vector3 Max => transform.position + size * 0.5f;

	internal bool Solapa(Collider otro) {
		Vector3 a = Min, b = Max, c = otro.Min, d = otro.Max;
		return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
	}

	internal bool Corta(Ray ray, out float distancia) {
		float entra = 0f, sale = float.MaxValue;
		Vector3 a = Min, b = Max;
		distancia = 0f;
		for (int i = 0; i < 3; i++) {
			float o = ray.origin[i], d = ray.direction[i];
			if (d == 0f) {
				if (o < a[i] || o > b[i]) return false;
				continue;
			}
			float t1 = (a[i] - o) / d, t2 = (b[i] - o) / d;
			entra = Math.Max(entra, Math.Min(t1, t2));
			sale = Math.Min(sale, Math.Max(t1, t2));
		}
		distancia = entra;
		return entra <= sale;
	}
}

public class BoxCollider : Collider {}
public class CapsuleCollider : Collider {}

public class Rigidbody : Component {
	public Vector3 velocity;
	public bool useGravity = true;

	/// <summary>
	/// The force is scaled by frame time with no mass, whereas Unity divides by the body's mass.
	/// </summary>
	public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
}

public static class Physics {
	/// <summary>The nearest enabled collider that the ray meets within maxDistance.</summary>
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
		hitInfo = new RaycastHit();
		float mejor = maxDistance;
		foreach (Collider c in Motor.Activos(typeof(Collider))) {
			// A ray that starts inside a collider hits it at distance 0 here, whereas Unity's
			// raycasts skip colliders they start inside.
			if (c.enabled && c.Corta(ray, out float t) && t <= mejor) {
				mejor = t;
				hitInfo = new RaycastHit { transform = c.transform, point = ray.origin + ray.direction * t };
			}
		}
		return hitInfo.transform != null;
	}
}

}

namespace UnityEngine.UI {

public class Text : Component {
	public string text = "";
}

}
