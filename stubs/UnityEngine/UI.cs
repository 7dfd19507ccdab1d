// A stand-in for the game engine's UI: each element is a component on its GameObject, with the
// values the scripts set; the host shows them and handles the clicks.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour { }

	public class Slider : Behaviour
	{
		public float value;
	}
}
