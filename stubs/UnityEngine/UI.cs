// Stand-in for the Unity engine: the UI components (state only) and the pointer event interface.
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour { }

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
