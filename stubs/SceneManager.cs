// Stand-in for the Unity engine's scene handling: the host registers scenes by name and steps frames;
// the loaded scene's objects, due Invokes, coroutines and background loads live here. Not a second engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static bool building;
		internal static string pending;
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

		/// <summary>
		/// Every object of the loaded scene, active or not.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string activeScene { get; private set; }

		/// <summary>
		/// build creates the scene's objects and sets their fields; Awake runs after it.
		/// </summary>
		public static void Register(string name, Action build) => scenes[name] = build;

		internal static bool IsRegistered(string name)
		{
			if (!scenes.ContainsKey(name))
				Console.WriteLine("Error: scene '" + name + "' is not registered");
			return scenes.ContainsKey(name);
		}

		internal static void Load(string name)
		{
			foreach (var g in objects.ToList())
				Remove(g);
			invokes.Clear();
			coroutines.Clear();
			operations.Clear();
			building = true;
			scenes[name]();
			building = false;
			activeScene = name;
			Debug.Log("Scene loaded: " + name);
			Wake();
		}

		internal static void Remove(GameObject g)
		{
			for (int i = g.transform.childCount - 1; i >= 0; i--)
				Remove(g.transform.GetChild(i).gameObject);
			g.transform.SetParent(null);
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			objects.Remove(g);
		}

		static List<MonoBehaviour> Active() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static bool Running(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

		/// <summary>
		/// Awake, once, for each script that is active for the first time.
		/// </summary>
		internal static void Wake()
		{
			if (building)
				return;
			foreach (var b in Active().Where(b => !b.awoken))
			{
				b.awoken = true;
				b.Call("Awake");
			}
		}

		static void Begin(MonoBehaviour b)
		{
			if (b.started)
				return;
			b.started = true;
			b.Call("Start");
		}

		/// <summary>
		/// One frame of seconds real time: Start, Update, due Invokes, coroutines, background loads,
		/// then a requested scene switch.
		/// </summary>
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Wake();
			Active().ForEach(Begin);
			foreach (var b in Active().Where(Running))
			{
				Begin(b);
				if (Running(b))
					b.Call("Update");
			}
			foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(i);
				if (i.owner)
					i.owner.Call(i.method);
			}
			foreach (var c in coroutines.ToList())
			{
				bool waiting = c.routine.Current is AsyncOperation op && !op.isDone;
				if (!Running(c.owner) || !waiting && !c.routine.MoveNext())
					coroutines.Remove(c);
			}
			operations.ToList().ForEach(o => o.Advance());
			Input.EndFrame();
			if (pending != null)
			{
				var name = pending;
				pending = null;
				Load(name);
			}
		}
	}
}
