/*
 * Reads commands from standard input, one a line, and carries each out on the loaded scene:
 * stepping frames, calling a script's public method as a button would, moving the pointer, sending
 * contact messages, setting positions or the health slider, or printing the object tree and saved
 * preferences. Main registers the scenes, requests "AllScenes" and steps a tenth of a second so
 * the switch happens before the first command. The loop ends at end of input or once quit is set,
 * by the quit command or through Application.quitting.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part at run time: runs frames and delivers clicks, the pointer and physics contacts,
/// one command a line.
/// </summary>
public static class Host
{
	static bool quit;

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// First throws if no object of the loaded scene has that name; with duplicate names the
	/// earliest created wins.
	/// </summary>
	public static GameObject Find(string name) => SceneManager.objects.First(g => g.name == name);

	public static void Run(string line)
	{
		// Empty entries are dropped so repeated spaces add no arguments; a blank line gives an
		// empty array, which FirstOrDefault turns into the null case.
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a.FirstOrDefault()) {
		case null:
			break;
		case "click":
			Click(a[1], a[2], a.Length > 3 ? a[3] : null);
			break;
		case "wait":
			// Fixed frames of 1/30 s, the count rounded: "wait 0.1" is 3 frames, "wait 0.04"
			// rounds 1.2 to 1 frame.
			for (int i = 0; i < Math.Round(Number(a[1]) * 30); i++)
				SceneManager.Step(1f / 30);
			break;
		case "mouse":
			Input.mousePosition = new Vector3(Number(a[1]), Number(a[2]), 0);
			// The optional fourth word presses on "down" and releases on anything else; without it
			// the button keeps its state.
			if (a.Length > 3)
				Input.SetMouseButton(a[3] == "down");
			break;
		case "trigger":
			// The second object's Collider is passed; GetComponent gives null if it has none.
			Find(a[1]).SendMessage("OnTriggerEnter", Find(a[2]).GetComponent<Collider>());
			break;
		case "collide":
			Find(a[1]).SendMessage("OnCollisionEnter", new Collision(Find(a[2])));
			break;
		case "move":
			Find(a[1]).transform.localPosition = new Vector3(Number(a[2]), Number(a[3]), Number(a[4]));
			break;
		case "health":
			// The slider calls onValueChanged only when the value actually changes.
			Find("HealthBar").GetComponent<Slider>().value = Number(a[1]);
			break;
		case "show":
			// Only roots are listed here; Show descends into the children.
			foreach (var g in SceneManager.objects.Where(g => g.transform.parent == null))
				Show(g, "");
			Console.WriteLine("timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
			break;
		case "prefs":
			foreach (var p in PlayerPrefs.All)
				Console.WriteLine(p.Key + " = " + p.Value);
			break;
		case "quit":
			quit = true;
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// A button's On Click: the public method on the active component of that type.
	/// </summary>
	static void Click(string type, string method, string arg)
	{
		// The first script on an active object whose class name matches; GetMethod finds public
		// methods only.
		var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == type);
		var m = target?.GetType().GetMethod(method);
		if (m == null) {
			Console.WriteLine("no active " + type + " with " + method);
			return;
		}
		// An argument that parses as an int is passed as one, so "startLevel 2" gets 2; no
		// argument calls the method with no parameters.
		object value = int.TryParse(arg, out int n) ? n : arg;
		m.Invoke(target, arg == null ? null : new[] { value });
	}

	/// <summary>
	/// An empty string when the component is missing, else a space and its description.
	/// </summary>
	static string Part<T>(T c, Func<T, string> f) where T : class => c == null ? "" : " " + f(c);

	static void Show(GameObject g, string indent)
	{
		Console.WriteLine(indent + g.name + (g.activeSelf ? " on " : " off ") + g.transform.position
			+ Part(g.GetComponent<Text>(), t => "\"" + t.text + "\"")
			+ Part(g.GetComponent<Slider>(), s => "value " + s.value.ToString(CultureInfo.InvariantCulture))
			+ Part(g.GetComponent<Button>(), b => "interactable " + b.interactable)
			+ Part(g.GetComponent<Rigidbody>(), r => "kinematic " + r.isKinematic + " velocity " + r.velocity)
			+ Part(g.GetComponent<Animator>(), m => m.lastTrigger == null ? "" : "trigger " + m.lastTrigger)
			+ Part(g.GetComponent<AudioSource>(), s => s.isPlaying ? "playing " + s.clip.name : ""));
		// Children print below their parent, two spaces further in.
		for (int i = 0; i < g.transform.childCount; i++)
			Show(g.transform.GetChild(i).gameObject, indent + "  ");
	}

	static void Main()
	{
		Scenes.Register();
		Application.quitting += () => quit = true;
		Application.LoadLevel("AllScenes");
		Run("wait 0.1");
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
			Run(line);
	}
}
