// Stand-in for UnityEngine.EventSystems (UIBehaviour, EventSystem, event data, pointer handler interfaces): there is no pointer here, so no event is sent by itself.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		// The enabled EventSystem is the current one, as in Unity.
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; set; }

		protected virtual void OnEnable()
		{
			if (current == null)
				current = this;
		}

		protected virtual void OnDisable()
		{
			if (current == this)
				current = null;
		}
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
