// Stands in for Unity's UI (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement): only what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public RectTransform rectTransform { get { return (RectTransform) transform; } }
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Dropdown : Behaviour
	{
		public class OptionData
		{
			public string text;
			public OptionData (string text) { this.text = text; }
		}

		public class DropdownEvent
		{
			Action<int> listeners;
			public void AddListener (Action<int> call) { listeners += call; }
			public void Invoke (int value) { listeners?.Invoke (value); }
		}

		public List<OptionData> options = new List<OptionData> ();
		public readonly DropdownEvent onValueChanged = new DropdownEvent ();
		int _value;

		// Setting another index calls the listeners, as a pick in the list does.
		public int value {
			get { return _value; }
			set {
				if (value == _value)
					return;
				// There is no clamp to the option range here, unlike Unity's Dropdown.
				_value = value;
				onValueChanged.Invoke (value);
			}
		}

		public void AddOptions (List<OptionData> options) { this.options.AddRange (options); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	// There are no scene files: loading a scene makes its index the active one.
	public static class SceneManager
	{
		internal static int active;

		public static Scene GetActiveScene () { return new Scene { buildIndex = active }; }

		public static void LoadScene (int sceneBuildIndex)
		{
			active = sceneBuildIndex;
			Debug.Log ("Loaded scene " + sceneBuildIndex);
		}
	}
}
