// Stand-in for the Unity engine: the event system's pointer click, which the host sends.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public enum InputButton { Left, Right, Middle }

		public InputButton button;
		public GameObject pointerPress;
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
