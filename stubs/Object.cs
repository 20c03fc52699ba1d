// Stand-in for the Unity engine: objects, components, transforms and MonoBehaviour, only as far as the
// game's scripts and the example host use them. Not a second engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// False for null and for destroyed objects, as in Unity.
		/// </summary>
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object o)
		{
			if (o is GameObject g)
				SceneManager.Remove(g);
		}

		/// <summary>
		/// Copies the GameObject with its components to a new root object at position.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.SetActive(original.activeSelf);
			foreach (var c in original.components.Where(c => !(c is Transform)))
				copy.components.Add(c.CopyTo(copy));
			copy.transform.position = position;
			SceneManager.Wake();
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		/// <summary>
		/// Components of type T on the active objects of the loaded scene.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object =>
			SceneManager.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Activating wakes the scripts that are now active for the first time.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value)
				SceneManager.Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public bool CompareTag(string tag) => this.tag == tag;

		/// <summary>
		/// Only active objects are found, as in Unity.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			SceneManager.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

		/// <summary>
		/// Calls the method of that name, public or not, on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				b.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour b)
				b.awoken = b.started = false;
			return copy;
		}
	}

	public enum Space { World, Self }

	/// <summary>
	/// Position only: a child's position follows its parent; there is no rotation or scale.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public int childCount => children.Count;
		public Vector3 forward => new Vector3(0, 0, 1);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// Keeps the world position, as Unity's SetParent does by default.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			var world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public void Translate(Vector3 translation, Space relativeTo) => position = position + translation;
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// Calls the method, public or not, after time seconds of scaled time.
		/// </summary>
		public void Invoke(string methodName, float time) => SceneManager.invokes.Add((this, methodName, Time.time + time));

		public void CancelInvoke(string methodName) => SceneManager.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

		/// <summary>
		/// The first step runs at once; null waits a frame, an AsyncOperation until it is done.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				SceneManager.coroutines.Add((this, routine));
		}

		public static void print(object message) => Debug.Log(message);

		internal void Call(string methodName, params object[] args) =>
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}
}
