/*
 * Lets a person card be dragged across the UI and also clicked. When a drag begins, the card
 * remembers its position and parent, moves under the TopLayer object so it draws above other
 * panels, and stops blocking raycasts so targets under the pointer receive the drop. While
 * dragging, it follows the mouse. When the drag ends, the card returns to its start position and,
 * unless its parent by then carries a Slot, to its old parent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{

    /// <summary>
    /// Static, so it refers to the single card currently being dragged; it is cleared when the drag
    /// ends.
    /// </summary>
    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;

    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
        transform.SetParent(GameObject.FindGameObjectWithTag("TopLayer").transform, false);
        // Needs a CanvasGroup on the card; with raycasts off, the card no longer hides what lies
        // beneath the pointer.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    #endregion

    #region IEndDragHandler implementation

    public void OnEndDrag(PointerEventData eventData)
    {
        SoundManager.playDragSound();
        itemBeingDragged = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        transform.position = startPosition;
        // The drop event is sent before end drag, so any reparenting done on drop is already
        // visible here; a parent without a Slot sends the card back home.
        if (transform.parent.GetComponent<Slot>() == null)
        {
            transform.SetParent(startParent, false);
        }
        if (transform.parent != startParent)
        {
            transform.position = startPosition;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only cards whose grandparent is named LeftPanel open the person data panel.
        if (transform.parent.parent.name == "LeftPanel")
        {
            GameController.Instance.processPeopleButton(GetComponent<Person>());
        }
    }

    #endregion

}
