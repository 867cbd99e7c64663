// Stand-in for Unity's UI components (UnityEngine.UI): Image and Text keep their state and draw
// nothing.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
	}

	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;
	}
}
