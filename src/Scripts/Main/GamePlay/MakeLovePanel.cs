/*
 * Runs the marriage panel: two people placed in the first two slots are wed by pressing the heart
 * button repeatedly. Each valid press adds to a progress bar that Update drains every frame, so
 * presses must come fast enough to fill it. When the bar is full, the couple spawns a child into
 * the first slot of the child group. Update enables the heart button only while both couple slots
 * are filled and no baby sits in the child slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MakeLovePanel : MonoBehaviour,IHasChanged
{
    [SerializeField]
    Button heartBtn;
    [SerializeField]
    Button marriageBtn;
    [SerializeField]
    Image progressBar;
	[SerializeField]
	GridLayoutGroup coupleGroup;
	[SerializeField]
	GridLayoutGroup childGroup;
    Color enabledColor = new Color(0.8113208f, 0.1951762f, 0.6724712f);
    Color disabledColor = Color.grey;
    [SerializeField]
    float decreasingSpeed = 1;
    [SerializeField]
    float clickSpeed = 10;
    public void init()
    {
    }
    void Update()
    {
        // enabled is checked so that interactable is changed only while the Button component
        // itself is enabled.
        if (checkIfCanMake())
        {
            if (heartBtn.enabled)
            {
                heartBtn.interactable = true;
            }
        }
            
        else
        {
            if (heartBtn.enabled)
            {
                heartBtn.interactable = false;
            }
				
        }
        if (hasBabeInSlot())
        {
            heartBtn.gameObject.SetActive(false);
			childGroup.gameObject.SetActive (true);

        }
        else
        {
            heartBtn.gameObject.SetActive(true);
			childGroup.gameObject.SetActive (false);

        }
        

        // Drains decreasingSpeed per second and stops at zero.
        progressBar.fillAmount -= decreasingSpeed*Time.deltaTime;
        if (progressBar.fillAmount < 0f)
            progressBar.fillAmount = 0f;
    }

    public void hide()
    {
        marriageBtn.interactable = true;
        transform.localScale = new Vector3(0, 0, 0);
        if(!isAllClean())
        {
            marriageBtn.transform.Find("RedDot").gameObject.SetActive(true);
        }
        
    }
    public void show()
    {
        marriageBtn.interactable = false;
        transform.localScale = new Vector3(1, 1, 1);
        marriageBtn.transform.Find("RedDot").gameObject.SetActive(false);
    }

    public void pressedHeartbutton()
    {
        SoundManager.playHeartBtnSound();
		// Assumes the first two Slot components found under the panel are the couple slots; slot 0
		// is passed to spawn as the first parent and slot 1 as the second.
		Slot[] slots = transform.GetComponentsInChildren<Slot> ();
		if (!GameController.Instance.checkIfCanSpawn ()) {
            GameController.Instance.showPopup("Population Full!",string.Empty);
            return;
			
		}
		if (slots [1].transform.GetComponentInChildren<Person> ().AgeLevel==AgeLevel.small || slots [0].transform.GetComponentInChildren<Person> ().AgeLevel==AgeLevel.small) {
			
            GameController.Instance.showPopup("Too Young to Get Married !!",string.Empty);
            return;

		}
		if (slots [1].transform.GetComponentInChildren<Person> ().Sex == slots [0].transform.GetComponentInChildren<Person> ().Sex) {
            GameController.Instance.showPopup("People with the Same Sex Cannot Marry !!", string.Empty);
            return;
		}
            
        // The gain depends on frame time: at 60 fps with clickSpeed 10, a press adds about 0.17,
        // so roughly six quick presses fill the bar.
        progressBar.fillAmount += Time.deltaTime*clickSpeed;
        if (progressBar.fillAmount >= 1f)
        {
            progressBar.fillAmount = 0;
            heartBtn.gameObject.SetActive(false);
			childGroup.gameObject.SetActive (true);

			Person m = slots [0].GetComponentInChildren<Person> ();
			Person f = slots [1].GetComponentInChildren<Person> ();

			GameController.Instance.spawn (m, f, Sex.none,childGroup.transform.GetChild(0));
            GameController.Instance.MessageBox.addMsg(m.Name+" and " + f.Name + " just <color=magenta> married </color> !");
            SoundManager.playBirthSound();

        }

    }

    bool isAllClean()
    {
        Person[] ps = GetComponentsInChildren<Person>();
        // True only when no Person exists anywhere under the panel, including the child group.
        if (ps.Length == 0)
            return true;
        return false;

    }

    bool checkIfCanMake()
    {
        Slot[] slots = transform.GetComponentsInChildren<Slot>();
        if (slots[1].transform.childCount == 0 || slots[0].transform.childCount == 0)
            return false;
        if (hasBabeInSlot())
            return false;

        return true;
    }
    bool hasBabeInSlot()
    {
		// Checks only the first Slot under childGroup, and any child object there counts as a
		// baby.
		return childGroup.GetComponentInChildren<Slot> ().transform.childCount > 0;
    }

    public void HasChanged()
    {
    }
}
