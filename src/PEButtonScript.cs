/*
 * Button component that the EventSystem notifies on pointer enter and exit, tagged with a
 * ButtonTypes value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PEButtonScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// Refs
    private Button myButton;
    /// <summary>
    /// Public, so the type can be chosen for each button in the Inspector.
    /// </summary>
    public ButtonTypes ButtonType;

    // Start is called before the first frame update
    private void Start()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnButtonClicked()
    {
    }
}
