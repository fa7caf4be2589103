// Stands in for the Unity engine (UnityEngine), which is not rebuilt here: only the members that the
// game's scripts call, enough for them to run outside Unity. PlayerLoop plays the engine's own part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T Instantiate<T> (T original) where T : Object
		{
			// Unity copies the original with its components and children. This stub only handles a
			// GameObject original, and makes an empty object with (Clone) after the name and the
			// same tag.
			var source = original as GameObject;
			var clone = new GameObject (source.name + "(Clone)") { tag = source.tag };
			Debug.Log ("Instantiated " + clone.name);
			return clone as T;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public readonly Transform transform = new RectTransform ();
		public bool activeSelf { get; private set; } = true;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			PlayerLoop.Scene.Add (this);
		}

		public void SetActive (bool value) { activeSelf = value; }

		public Component AddComponent (Type componentType)
		{
			var component = (Component) Activator.CreateInstance (componentType);
			component.gameObject = this;
			component.name = name;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component { return (T) AddComponent (typeof (T)); }
		public T GetComponent<T> () { return GetComponents<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return PlayerLoop.Scene.FirstOrDefault (o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			PlayerLoop.Invoke (this, methodName, time, () => PlayerLoop.Call (this, methodName));
		}

		public void CancelInvoke () { PlayerLoop.CancelInvoke (this, null); }
		public void CancelInvoke (string methodName) { PlayerLoop.CancelInvoke (this, methodName); }
	}

	public class Transform
	{
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localPosition;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		public float width, height;
	}

	public class Canvas : Behaviour
	{
		public Rect pixelRect;
		public float scaleFactor = 1;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; Debug.Log ("Playing " + name); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; Debug.Log ("Playing " + name); }
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Does nothing here, where Unity's Rebind resets the animated properties.
		/// </summary>
		public void Rebind () { }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Mathf
	{
		public static float Floor (float f) { return (float) Math.Floor (f); }
		public static int FloorToInt (float f) { return (int) Math.Floor (f); }
	}

	public static class Time
	{
		/// <summary>
		/// Moves only when PlayerLoop.Frame adds its seconds, not with the real clock as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Application
	{
		public static void OpenURL (string url) { Debug.Log ("Opened " + url); }
		public static void Quit () { Debug.Log ("Quit"); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static T Load<T> (string path) where T : Object
		{
			// Reads path.json from a Resources folder beside the program and throws if the file is
			// missing, where Unity returns null.
			return new TextAsset { name = path, text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json")) } as T;
		}
	}

	// Kept in one file in the working directory, so that what the game saves outlives a restart.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.json";
		static readonly Dictionary<string, string> prefs = File.Exists (FileName)
			? JsonConvert.DeserializeObject<Dictionary<string, string>> (File.ReadAllText (FileName))
			: new Dictionary<string, string> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return prefs.TryGetValue (key, out var value) ? int.Parse (value) : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return prefs.TryGetValue (key, out var value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }
		public static void SetString (string key, string value) { prefs [key] = value; Save (); }
		public static void DeleteKey (string key) { prefs.Remove (key); Save (); }
		public static void DeleteAll () { prefs.Clear (); Save (); }
		static void Save () { File.WriteAllText (FileName, JsonConvert.SerializeObject (prefs)); }
	}
}

namespace UnityEngine.Purchasing
{
}

namespace MaterialUI
{
}
