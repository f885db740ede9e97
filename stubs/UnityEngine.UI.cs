// Stand-in for Unity's UI package (not rebuilt): only the members that src/ and the start use.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount = 1f;
		public Color color = new Color { a = 1f };
	}

	public class Button : Behaviour
	{
	}
}
