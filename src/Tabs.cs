using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Tabs : MonoBehaviour
{
    EventSystem system;
    public InputField firstfield;

    void Start()
    {
        system = EventSystem.current;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            Selectable nextselectable = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
            if (nextselectable != null)
            {
                InputField field = nextselectable.GetComponent<InputField>();
                if (field != null)
                    field.OnPointerClick(new PointerEventData(system));
                system.SetSelectedGameObject(nextselectable.gameObject, new BaseEventData(system));
            }
        }
    }
}
