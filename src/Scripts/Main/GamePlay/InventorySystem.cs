/*
 * Manages the inventory grid, whose children are slot objects with one unlock slot kept last. init
 * rebuilds the grid from prefabs, and unlockSlot swaps the trailing unlock slot for a normal slot.
 * Every added slot recalculates the grid's column count from slotAlignment.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class InventorySystem : MonoBehaviour, IHasChanged
{
	List<Slot> slotList;
	Dictionary<int,int> slotAlignment;
	public InventorySystem()
	{
		slotList = new List<Slot>();
		// Maps child-count limits to column counts, and the first entry whose key is at least the
		// child count wins. For example, 20 children give 7 columns, and above 32 children the
		// count is left as it was.
		slotAlignment = new Dictionary<int, int>(){
			{19,6},
			{22,7},
			{32,8}
		};
	}
	public void init(int slotAmount){
		
		foreach(Transform t in transform){
			Destroy (t.gameObject);
		}
		for(int i=0;i<slotAmount;i++){
			addSlot();
		}
		addSlot (true);
	}
	public void HasChanged()
	{
	}
	void refreshSlots(){
		slotList.Clear ();
		foreach (Transform t in transform) {
			slotList.Add (t.GetComponent<Slot> ());
		}
	}

	public void PushPerson(GameObject go,Transform spawnTransform){
		
		for(int i=0;i<transform.childCount;i++){
			// go is placed into a slot child that has no children of its own, and once placed that
			// slot is no longer empty. If no slot child is empty, go is not moved at all, even
			// when spawnTransform is given.
			if(transform.GetChild(i).childCount == 0){
				if(spawnTransform!=null)
					go.transform.SetParent(spawnTransform,false);
				else
					go.transform.SetParent(transform.GetChild (i),false);
				go.transform.localPosition = Vector3.zero;
			}
		}

	}

	public void PopPerson(GameObject go){
		if (go == null)
			return;
		
		go.transform.parent = null;
	}
	public void unlockSlot(bool isFull=false){
		Destroy (transform.GetChild (transform.childCount - 1).gameObject);
		addSlot();
		if(!isFull)
			addSlot (true);
	}
	public void addSlot(bool isUnlockSlot=false){
		if (isUnlockSlot) {
			GameObject prefab =AssetManager.Instance.getSlotUnlock ();
			prefab = Instantiate (prefab);
			prefab.GetComponentInChildren<UnlockSlot> ().init (GameController.Instance.getUnlockPrice());

			prefab.transform.SetParent (transform, false);
		} else {
			GameObject prefab =AssetManager.Instance.getSlotEmpty ();

			prefab = Instantiate (prefab);
			prefab.transform.SetParent (transform, false);

		}
        foreach (KeyValuePair<int, int> item in slotAlignment)
        {
            if(transform.childCount <= item.Key){
                GetComponent<GridLayoutGroup>().constraintCount = item.Value;
                break;
            }
        }
	}
}
