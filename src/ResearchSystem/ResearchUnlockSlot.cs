/*
 * Converts a locked placeholder into a drop slot: adds Slot, makes its image opaque white and
 * removes the cover child.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchUnlockSlot : MonoBehaviour
{
    public void unlock()
    {
        gameObject.AddComponent<Slot>();
        GetComponent<Image>().color = new Color(1, 1, 1, 1);
        DestroyImmediate(transform.GetChild(0).gameObject);
    }
}
