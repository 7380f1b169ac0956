/*
 * Runs hunting for people placed in the panel's slots. init starts a per-frame loop that fills the
 * slider of each occupied slot over time. When a slider is full, the hunter either dies, with a
 * chance that shrinks as strength grows, or earns a reward and the slider restarts. Empty slots
 * have their slider reset, and show and hide toggle the panel by scale and manage the hunt
 * button's red dot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class HuntPanel : MonoBehaviour
{
    [SerializeField]
    Button huntBtn;
    [SerializeField]
    List<Slot> slots;
    [SerializeField]
    List<Image> sliders;
    [SerializeField]
    List<ResearchUnlockSlot> lockedSlot;
    float huntDuration = 1f;
    float deathProbability = 0.02f;
    // Use this for initialization
    public void init()
    {
        // Stops any hunt loop already running, so repeated init calls never leave two loops
        // filling the sliders.
        StopAllCoroutines();
        StartCoroutine(hunting());
    }

    public void unlockSlot()
    {
        if (lockedSlot.Count > 0)
        {
            lockedSlot[0].unlock();
            // The unlocked slot joins slots, so the hunt loop starts tracking it. sliders is
            // indexed by position in slots, so it needs one image per slot in the same order.
            slots.Add(lockedSlot[0].GetComponent<Slot>());
            lockedSlot.RemoveAt(0);
        }
    }
    public void hide()
    {
        huntBtn.interactable = true;
        transform.localScale = new Vector3(0, 0, 0);
        if (!isAllClean())
        {
            huntBtn.transform.Find("RedDot").gameObject.SetActive(true);
        }
       
    }
    public void show()
    {
        huntBtn.interactable = false;
        transform.localScale = new Vector3(1, 1, 1);
        huntBtn.transform.Find("RedDot").gameObject.SetActive(false);
    }

    bool isAllClean()
    {
        foreach (Slot s in slots)
        {
            if (s.HasItem())
                return false;
        }
        return true;
    }
    IEnumerator hunting()
    {
        while (true)
        {
            foreach (Slot s in slots)
            {
                if (s.HasItem())
                {
                    if (s.item.GetComponent<Person>().AgeLevel == AgeLevel.small)
                    {
                        GameController.Instance.showPopup("Too young to hunt !", string.Empty);
                        GameController.Instance.Inventory.PushPerson(s.item, null);
                    }
                    // With huntDuration 1, the slider fills in about 1/GAME_SPEED seconds;
                    // Image.fillAmount is clamped to 1.
                    sliders[slots.IndexOf(s)].fillAmount += (Time.deltaTime / huntDuration) * Constants.GAME_SPEED;
                    if (sliders[slots.IndexOf(s)].fillAmount >= 1)
                    {
                        float strength = s.item.GetComponent<Person>().Strength;
                        // Strength lowers the death chance. Strength 5 gives 0.02 - 0.005 = 0.015,
                        // and strength 20 or more gives 0 or less, so that hunter never dies.
                        float p = deathProbability - (strength / 100) / 10;
                        if (Random.Range(0f, 1f) < p)                         //died while hunting
                        {
                            GameController.Instance.MessageBox.addMsg(string.Empty + s.item.GetComponent<Person>().Name + "<color=red> died </color> while hunting");
                            GameController.Instance.removePerson(s.item.GetComponent<Person>());
                        }
                        else
                        {
                            GameController.Instance.getHuntReward(s.item.GetComponent<Person>());
                            sliders[slots.IndexOf(s)].fillAmount = 0f;
                        }
                    }
                }
                else
                {
                    sliders[slots.IndexOf(s)].fillAmount = 0f;
                }
            }

            yield return null;
        }
    }

}
