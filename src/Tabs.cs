/*
 * Moves UI focus down one control for each Tab press, starting at firstfield when nothing is
 * selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Tabs : MonoBehaviour
{
    EventSystem system;
    public InputField firstfield;

    void Start()
    {
        // The event system is cached once here so that Update can read and change the selection on
        // every frame.
        system = EventSystem.current;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            GameObject selected = system.currentSelectedGameObject;
            Selectable nextselectable = selected != null ? selected.GetComponent<Selectable>().FindSelectableOnDown() : firstfield;
            if (nextselectable != null)
            {
                InputField field = nextselectable.GetComponent<InputField>();
                // Sending a synthetic pointer click activates the InputField for typing, which
                // selecting its object alone would not do.
                if (field != null)
                    field.OnPointerClick(new PointerEventData(system));
                system.SetSelectedGameObject(nextselectable.gameObject, new BaseEventData(system));
            }
        }
    }
}
