// The scene host, the game's start: it plays the Unity editor's and player's part and no more. It builds the main
// scene as the editor holds it, runs the engine stand-in's frames and takes a player's commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main ()
	{
		// HUD prefabs and the PopUp need their fields filled before the first frame, since that
		// frame runs every script's Awake and Start.
		BuildScene ();
		// One frame runs every script's Awake and Start before the scene is first printed.
		PlayerLoop.Frame (1);
		Print ();
		// The loop ends when standard input ends, as ReadLine then gives null.
		for (string line; (line = Console.ReadLine ()) != null;) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try {
				Run (words);
			} catch (Exception e) {
				// Reflection wraps what a script throws in a TargetInvocationException; the inner
				// exception carries the script's own message.
				Console.WriteLine ("Cannot run '" + line + "': " + (e.InnerException ?? e).Message);
			}
			Print ();
		}
	}

	// The main scene as the Unity editor holds it, every public field wired.
	public static void BuildScene ()
	{
		var main = new GameObject ("MainScripts") { tag = "MainScripts" };
		main.AddComponent<LanguageManager> ();
		main.AddComponent<LevelsManager> ();
		main.AddComponent<ScreenManager> ();
		main.AddComponent<CoinManager> ();
		main.AddComponent<DiamondManager> ();
		main.AddComponent<EnergyManager> ();
		Wire (main.AddComponent<AdmobManager> ());
		var canvas = new GameObject ("MainCanvas") { tag = "MainCanvas" }.AddComponent<Canvas> ();
		canvas.pixelRect = new Rect { width = 1280, height = 720 };
		canvas.scaleFactor = 1;
		Wire (new GameObject ("TopBar").AddComponent<TopBarController> ());
		var timer = new GameObject ("EnergyTimer");
		timer.AddComponent<Text> ();
		timer.AddComponent<EnergyTimerController> ();
		var map = new GameObject ("Map").AddComponent<MapController> ();
		Wire (map);
		map.Soon.text = "Soon";
		var language = new GameObject ("Language");
		language.AddComponent<Dropdown> ();
		language.AddComponent<LanguageDropdown> ();
		var play = new GameObject ("Play");
		play.AddComponent<Text> ();
		play.AddComponent<LanguageItem> ().Id = "play";
		// HUD objects start inactive, so the loop runs none of their scripts until something
		// activates them.
		foreach (var hud in new[] { typeof (BeforeGameInfoHud), typeof (FailHud), typeof (SuccessHud) }) {
			var prefab = new GameObject (hud.Name);
			prefab.SetActive (false);
			Wire (prefab.AddComponent (hud));
		}
		var popUp = new GameObject ("PopUp").AddComponent<PopUpScript> ();
		popUp.gameObject.AddComponent<Animator> ();
		// The PopUp's GameObject fields are made active, unlike the prefabs of other scripts.
		Wire (popUp, true);
		popUp.Android_Rate_us_link = "https://store.example/rate";
		popUp.Android_MoreGame_link = "https://store.example/more-games";
		popUp.In_House_Game_links = new[] { "https://store.example/game-1", "https://store.example/game-2" };
	}

	// Each Text, Slider, AudioSource or ParticleSystem field gets a component of the field's name on the same
	// object; each GameObject field an object of its own: a prefab, inactive, unless its objects stand active.
	static void Wire (Component component, bool objectsActive = false)
	{
		// Only public instance fields are filled; other field types are left as they are.
		foreach (var field in component.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			if (field.FieldType == typeof (GameObject)) {
				var other = new GameObject (field.Name);
				other.SetActive (objectsActive);
				field.SetValue (component, other);
			} else if (field.FieldType.IsSubclassOf (typeof (Component))) {
				var part = component.gameObject.AddComponent (field.FieldType);
				// AddComponent names a part after its object; the field's name replaces that, so
				// Print and lookups by name find it, e.g. "CoinText".
				part.name = field.Name;
				field.SetValue (component, part);
			}
		}
	}

	public static GameObject Find (string name)
	{
		// With duplicate names the earliest created object wins; clones are told apart by their
		// "(Clone)" suffix.
		return PlayerLoop.Scene.FirstOrDefault (o => o.name == name) ?? throw new ArgumentException ("there is no object " + name);
	}

	static void Run (string[] words)
	{
		if (words [0] == "wait") {
			// A missing or non-numeric count throws, and Main reports it.
			for (int frame = int.Parse (words [1]); frame > 0; frame--)
				PlayerLoop.Frame (1);
			return;
		}
		if (words [0] == "pause" || words [0] == "resume")
			PlayerLoop.Pause (words [0] == "pause");
		else
			Call (Find (words [0]), words [1], words.Length > 2 ? words [2] : null);
		// Every other command is followed by one frame, so Update and due Invoke calls act on it
		// before the print.
		PlayerLoop.Frame (1);
	}

	// Calls the public method of that name on the object or one of its components, or sets the field or property.
	static void Call (GameObject target, string member, string value)
	{
		// The GameObject is tried first, then its components in the order they were added; the
		// first owner with the member wins.
		foreach (var owner in new object[] { target }.Concat (target.GetComponents<Component> ())) {
			switch (owner.GetType ().GetMember (member).FirstOrDefault ()) {
			case MethodInfo method:
				// Every parameter gets the same one word; a method without parameters ignores it,
				// and a value-type parameter with no word throws.
				method.Invoke (owner, method.GetParameters ().Select (p => Value (value, p.ParameterType)).ToArray ());
				return;
			case FieldInfo field:
				field.SetValue (owner, Value (value, field.FieldType));
				return;
			case PropertyInfo property:
				property.SetValue (owner, Value (value, property.PropertyType));
				return;
			}
		}
		throw new ArgumentException (target.name + " has no member " + member);
	}

	static object Value (string value, Type type)
	{
		// The invariant culture reads "1.5" the same way on any machine.
		return Convert.ChangeType (value, type, CultureInfo.InvariantCulture);
	}

	static void Print ()
	{
		// Inactive objects, such as HUDs not yet shown, are left out of the print.
		foreach (var text in PlayerLoop.Scene.Where (o => o.activeSelf).SelectMany (o => o.GetComponents<Text> ()))
			Console.WriteLine (text.name + ": " + text.text);
		var languages = Find ("Language").GetComponent<Dropdown> ();
		Console.WriteLine ("Language: " + string.Join (" | ", languages.options.Select (o => o.text)) + " (value " + languages.value + ")");
		Console.WriteLine ("Energy: " + Find ("TopBar").GetComponent<Slider> ().value + ", scene " + SceneManager.GetActiveScene ().buildIndex);
		Console.WriteLine ();
	}
}
