/*
 * A button that opens a scheme link: SchemeDataModule.InitSchemeButton stores the Scheme template
 * id here, and a click raises OnSchemeButtonClicked with that id.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SchemeButton : MonoBehaviour, IPointerClickHandler
{
    public string m_schemeTemplateId;

    public UnityEvent<object> OnSchemeButtonClicked = new UnityEvent<object>();

    public void OnPointerClick(PointerEventData eventData)
    {
        OnSchemeButtonClicked.Invoke(m_schemeTemplateId);
    }
}
