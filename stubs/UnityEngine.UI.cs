// Stand-in for UnityEngine.UI and UnityEngine.EventSystems, not the engine's UI: plain widgets
// that keep what the scripts set. Nothing is drawn; a host types into fields, flips toggles and
// selects through the EventSystem as a player would.
using System;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color;
	}

	public class Selectable : MonoBehaviour
	{
		/// <summary>
		/// Automatic navigation: the nearest active selectable below this one.
		/// </summary>
		public Selectable FindSelectableOnDown()
		{
			Selectable best = null;
			float bestDistance = float.MaxValue;
			foreach (GameObject other in GameObject.scene)
			{
				Selectable selectable = other.GetComponent<Selectable>();
				float below = transform.position.y - other.transform.position.y;
				float distance = below + Math.Abs(transform.position.x - other.transform.position.x);
				if (selectable != null && other.activeSelf && below > 0 && distance < bestDistance)
				{
					best = selectable;
					bestDistance = distance;
				}
			}
			return best;
		}
	}

	public class InputField : Selectable
	{
		public string text = string.Empty;
		public bool isFocused { get; private set; }

		public void OnPointerClick(EventSystems.PointerEventData eventData)
		{
			isFocused = true;
		}
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable()
		{
			current = this;
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			currentSelectedGameObject = selected;
		}
	}
}
