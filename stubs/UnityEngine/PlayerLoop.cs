// Stands in for the Unity engine's own part, its player loop: the scene's objects and one call a frame
// that advances the time, then calls Awake, Start, Update and the Invoke calls that came due, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static readonly List<GameObject> Scene = new List<GameObject> ();
		static readonly List<(object owner, string name, float time, Action run)> invokes = new List<(object, string, float, Action)> ();

		public static void Frame (float seconds)
		{
			Time.realtimeSinceStartup += seconds;
			var due = invokes.Where (i => i.time <= Time.realtimeSinceStartup).OrderBy (i => i.time).ToList ();
			var live = Live ();
			// Awake waits for the next frame here; Unity calls it on AddComponent to an active
			// object.
			foreach (var component in live.Where (c => !c.awoken)) {
				component.awoken = true;
				Call (component, "Awake");
			}
			foreach (var component in live.Where (c => !c.started)) {
				component.started = true;
				Call (component, "Start");
			}
			// Disabled Behaviours are updated too, unlike Unity.
			foreach (var component in live)
				Call (component, "Update");
			foreach (var invoke in due)
				if (invokes.Remove (invoke))
					invoke.run ();
		}

		public static void Pause (bool paused)
		{
			foreach (var component in Live ())
				Call (component, "OnApplicationPause", paused);
		}

		// A fresh start: no objects, no Invoke calls, the time at zero and scene 0 active.
		public static void Clear ()
		{
			Scene.Clear ();
			invokes.Clear ();
			Time.realtimeSinceStartup = 0;
			SceneManager.active = 0;
		}

		internal static void Invoke (object owner, string name, float delay, Action run)
		{
			invokes.Add ((owner, name, Time.realtimeSinceStartup + delay, run));
		}

		internal static void CancelInvoke (object owner, string name)
		{
			invokes.RemoveAll (i => i.owner == owner && (name == null || i.name == name));
		}

		// The scripts' lifecycle methods are private: Unity calls them by name.
		internal static void Call (Component component, string name, params object[] args)
		{
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			component.GetType ().GetMethod (name, flags)?.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static List<Component> Live ()
		{
			return Scene.Where (o => o.activeSelf).SelectMany (o => o.GetComponents<Component> ()).ToList ();
		}
	}
}
