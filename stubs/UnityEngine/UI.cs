// Stand-in for the Unity engine's UI (no registry serves one that runs outside Unity): graphics,
// buttons and the canvas scaler hold plain data; the start delivers the clicks.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
	}

	public class Image : Graphic
	{
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class CanvasScaler : Behaviour
	{
		public enum ScaleMode { ScaleWithScreenSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand }

		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution;
		public ScreenMatchMode screenMatchMode;
	}
}
