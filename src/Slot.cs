/*
 * A drop target that holds at most one item, kept as its first child. When it accepts a drop it
 * notifies IHasChanged handlers on this object and its ancestors.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Slot : MonoBehaviour, IDropHandler
{
    public GameObject item
    {
        get
        {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }
    public void OnDrop(PointerEventData eventData)
    {
        // Drops onto an occupied slot are ignored, which keeps the one-child rule.
        if (!item)
        {
            DragHandler.itemBeingDragged.transform.SetParent(transform);

            ExecuteEvents.ExecuteHierarchy<IHasChanged>(gameObject, null, (x, y) => x.HasChanged());

        }
    }
    public bool HasItem()
    {
        return transform.childCount > 0;
    }



}
