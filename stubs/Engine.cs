// Stand-in for the Unity engine: math, input, physics bodies, audio, time, saved preferences and the
// application, only as far as the game's scripts and the example host use them. Not a second engine.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute { }

	/// <summary>
	/// Button 0 only; the host moves the pointer and presses or releases the button between frames.
	/// </summary>
	public static class Input
	{
		static bool held, pressed;
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
		public static bool GetMouseButton(int button) => button == 0 && held;

		public static void SetMouseButton(bool down)
		{
			pressed = down && !held;
			held = down;
		}

		internal static void EndFrame() => pressed = false;
	}

	public static class Screen
	{
		public static int width => 1000;
		public static int height => 600;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
	}

	/// <summary>
	/// No simulation: a force adds to the velocity unless the body is kinematic.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
				velocity = velocity + force;
		}
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collision(GameObject other) => gameObject = other;
		public GameObject gameObject { get; }
	}

	/// <summary>
	/// Plays nothing; remembers the last trigger set.
	/// </summary>
	public class Animator : Behaviour
	{
		public string lastTrigger;
		public void SetTrigger(string name) => lastTrigger = name;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Sets each public field that the JSON object names.
		/// </summary>
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			foreach (var property in JsonDocument.Parse(json).RootElement.EnumerateObject())
			{
				var field = objectToOverwrite.GetType().GetField(property.Name);
				field?.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType));
			}
		}
	}

	/// <summary>
	/// Kept in memory for the process only.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static IEnumerable<KeyValuePair<string, object>> All => values;
		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	/// <summary>
	/// Progress climbs by 0.3 a frame to 0.9 and waits there until activation is allowed; then the
	/// scene is switched.
	/// </summary>
	public class AsyncOperation
	{
		internal string sceneName;
		public bool allowSceneActivation = true;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal void Advance()
		{
			if (progress >= 0.9f && allowSceneActivation)
			{
				progress = 1;
				isDone = true;
				SceneManager.Load(sceneName);
			}
			else
				progress = Math.Min(0.9f, progress + 0.3f);
		}
	}

	public static class Application
	{
		public static event Action quitting;

		/// <summary>
		/// The scene is switched at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			if (SceneManager.IsRegistered(name))
				SceneManager.pending = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var operation = new AsyncOperation { sceneName = name };
			if (SceneManager.IsRegistered(name))
				SceneManager.operations.Add(operation);
			return operation;
		}

		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			quitting?.Invoke();
		}
	}
}
