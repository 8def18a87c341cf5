// A plain stand-in for the Unity engine: only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;

	/// <summary>
	/// Unlike Unity, the copy keeps the original's name without "(Clone)", and each component is a
	/// shallow copy.
	/// </summary>
	public static GameObject Instantiate(GameObject original){
		GameObject copy = new GameObject (original.name);
		foreach (Component c in original.components.Skip (1)) {
			Component clone = (Component) c.MemberwiseClone ();
			clone.gameObject = copy;
			copy.components.Add (clone);
		}
		for (int i = 0; i < original.transform.childCount; i++)
			Instantiate (original.transform.GetChild (i).gameObject).transform.SetParent (copy.transform);
		return copy;
	}

	/// <summary>
	/// Only deactivates the object, where Unity destroys it.
	/// </summary>
	public static void Destroy(GameObject obj){ obj.SetActive (false); }
}

public class GameObject : Object {
	internal readonly List<Component> components = new List<Component> ();
	public Transform transform;
	public bool activeSelf { get; private set; } = true;

	public GameObject(string name){
		this.name = name;
		transform = AddComponent<Transform> ();
	}

	public void SetActive(bool value){ activeSelf = value; }

	public T AddComponent<T>() where T : Component, new(){
		T c = new T { gameObject = this };
		components.Add (c);
		return c;
	}

	public T GetComponent<T>(){ return components.OfType<T> ().FirstOrDefault (); }

	public T[] GetComponentsInChildren<T>(){
		// Includes inactive children, unlike Unity's default, which skips them.
		return components.OfType<T> ().Concat (transform.children.SelectMany (t => t.gameObject.GetComponentsInChildren<T> ())).ToArray ();
	}

	/// <summary>
	/// A missing method is silently ignored here, where Unity by default logs an error.
	/// </summary>
	public void SendMessage(string methodName){
		foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ())
			m.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (m, null);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }

	public T GetComponent<T>(){ return gameObject.GetComponent<T> (); }
}

public class Transform : Component {
	internal readonly List<Transform> children = new List<Transform> ();
	public Vector3 position;
	public int childCount { get { return children.Count; } }

	/// <summary>
	/// Only adds to the new parent's list; unlike Unity, it leaves any old parent unchanged.
	/// </summary>
	public void SetParent(Transform parent){ parent.children.Add (this); }
	public Transform GetChild(int index){ return children [index]; }
}

public class MonoBehaviour : Component {}

public class Renderer : Component {
	public bool enabled = true;
}

public class MeshRenderer : Renderer {
	public Material material;
}

public class BoxCollider : Component {
	public Vector3 size;
}

public class ParticleSystem : Component {
	public float time;
	public bool isPlaying { get; private set; }

	public void Clear(){}
	public void Play(){ isPlaying = true; }
}

public class Material : Object {
	public Material(string name){ this.name = name; }
}

public class AnimationCurve {
	float timeStart, valueStart, timeEnd, valueEnd;

	public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd){
		return new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };
	}

	public float Evaluate(float time){
		return valueStart + (valueEnd - valueStart) * Math.Clamp ((time - timeStart) / (timeEnd - timeStart), 0f, 1f);
	}
}

public struct Vector3 {
	public float x, y, z;
	public static readonly Vector3 up = new Vector3 (0, 1, 0), right = new Vector3 (1, 0, 0);

	public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

	public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d){ return new Vector3 (a.x * d, a.y * d, a.z * d); }

	public override string ToString(){ return $"({x}, {y}, {z})"; }
}

public static class Random {
	static System.Random random = new System.Random ();

	public static void InitState(int seed){ random = new System.Random (seed); }
	public static int Range(int min, int max){ return random.Next (min, max); }
	/// <summary>
	/// Can never return 1, unlike Unity's value, which includes 1; seeds also give different
	/// sequences from Unity's.
	/// </summary>
	public static float value { get { return random.NextSingle (); } }
}

public static class Mathf {
	public static int RoundToInt(float f){ return (int) Math.Round (f); }
}
