// The parts the scene builders put together, as a scene file lays them out: a child object at a
// local position, a label, and a button with its image and its label in a child named name + "Text".
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	internal static class SceneParts
	{
		internal static GameObject Add (GameObject parent, string name, float x = 0, float y = 0, bool active = true)
		{
			GameObject g = new GameObject (name);
			g.SetActive (active);
			g.transform.SetParent (parent.transform, false);
			g.transform.localPosition = new Vector3 (x, y, 0);
			return g;
		}

		internal static T Add<T> (GameObject parent, string name, float x = 0, float y = 0, bool active = true) where T : Component
		{
			return Add (parent, name, x, y, active).AddComponent<T> ();
		}

		internal static Text Label (GameObject parent, string name, string text, float x = 0, float y = 0, bool active = true)
		{
			Text label = Add<Text> (parent, name, x, y, active);
			label.text = text;
			return label;
		}

		/// <summary>A button with an Image and its label in a child named name + "Text".</summary>
		internal static Button Button (GameObject parent, string name, string label, float x = 0, float y = 0, bool active = true)
		{
			Button button = Add<Button> (parent, name, x, y, active);
			button.gameObject.AddComponent<Image> ();
			Label (button.gameObject, name + "Text", label, 0, 0);
			return button;
		}
	}
}
