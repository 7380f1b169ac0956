/*
 * Forwards a click to GameController, using the clicked object's name to choose which panel action
 * runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BottomButtonClickScript : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        GameController.Instance.processBottomButton(gameObject.name);
    }

}
