/*
 * Runs one timed research job for the person placed in a single slot, then passes the result to
 * GameController. A study button checks the person's age, picks the StudyType and starts the
 * startStudy coroutine. That coroutine locks dragging, fills a progress image and stops early if
 * the slot empties. Update enables the three study buttons only while the slot is occupied and
 * idle, so only one study runs at a time and studyType stays fixed for it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum StudyType
{
    hunt,
    edu,
    sex
}

public class ResearchPanel : MonoBehaviour
{
    /// <summary>
    /// A study button writes this, and startStudy reads it both in its opening message and when it
    /// reports the result.
    /// </summary>
    StudyType studyType;
    [SerializeField]
    private Button researchBtn;
    [SerializeField]
    private Button huntBtn;
    [SerializeField]
    private Button sexBtn;
    [SerializeField]
    private Button eduBtn;
    [SerializeField]
    private Image slider;
    [SerializeField]
    private Slot slot;
    private bool isStudying = false;
    private float studyDuration = 20;

    #region public
    public void init()
    {
    }

    public void hide()
    {
        researchBtn.interactable = true;
        // Hiding by scale keeps the object active, so Update and a running study coroutine keep
        // going while the panel is closed.
        transform.localScale = new Vector3(0, 0, 0);

        // An occupant that is not studying counts as waiting work, so the red dot is lit.
        if (isAllClean() == false)
        {
            researchBtn.transform.Find("RedDot").gameObject.SetActive(true);
        }
    }
    public void show()
    {
        researchBtn.interactable = false;
        transform.localScale = new Vector3(1, 1, 1);
        researchBtn.transform.Find("RedDot").gameObject.SetActive(false);
    }
    #endregion

    #region internal

    private bool isAllClean()
    {
        if (slot.HasItem() && !isStudying)
            return false;
        return true;
    }
    /// <summary>
    /// Assumes the slot holds a person; Update makes the calling buttons interactable only when it
    /// does.
    /// </summary>
    private bool checkIfCanStudy()
    {
        if (slot.item.GetComponent<Person>().AgeLevel == AgeLevel.small)
        {
            return false;
        }
        return true;
    }

    public void studyEdu()
    {

        SoundManager.playButton1Sound();
        if (checkIfCanStudy() == false)
        {
            GameController.Instance.showPopup("Too young to research !", string.Empty);
            return;
        }
        studyType = StudyType.edu;
        StartCoroutine(startStudy());

    }
    public void studyHunt()
    {
        SoundManager.playButton1Sound();
        if (checkIfCanStudy() == false)
        {
            GameController.Instance.showPopup("Too young to research !", string.Empty);
            return;
        }
        studyType = StudyType.hunt;
        StartCoroutine(startStudy());
    }
    public void studySex()
    {
        SoundManager.playButton1Sound();
        if (checkIfCanStudy() == false)
        {
            GameController.Instance.showPopup("Too young to research !", string.Empty);
            return;
        }
        studyType = StudyType.sex;
        StartCoroutine(startStudy());
    }
    IEnumerator startStudy()
    {
        GameController.Instance.MessageBox.addMsg(slot.item.GetComponent<Person>().Name + " decide to pursuit in <color=lime>" + studyType.ToString() + "</color>");
        isStudying = true;
        // With dragging disabled the person stays in the slot for the study; dragging is enabled
        // again only on completion.
        slot.item.GetComponent<DragHandler>().enabled = false;
        float timer = 0;
        while (timer < studyDuration)
        {
            //break if the studing people is removed
            if (slot.HasItem() == false)
            {
                isStudying = false;
                slider.fillAmount = 0;
                yield break;
            }

            // Progress uses scaled game time: with GAME_SPEED at 1 a study takes 20 seconds of
            // frame time, and doubling the factor halves that.
            timer += Time.deltaTime * Constants.GAME_SPEED;
            slider.fillAmount = timer / studyDuration;
            yield return null;
        }

        slider.fillAmount = 0;
        isStudying = false;
        slot.item.GetComponent<DragHandler>().enabled = true;

        // studyType still holds the choice made at the start, because Update disables every study
        // button while isStudying is set.
        GameController.Instance.getResearchResult(slot.item.GetComponent<Person>(), studyType);

        yield return null;
    }
    #endregion
    // Update is called once per frame
    void Update()
    {
        if (slot.HasItem() && !isStudying)
        {
            eduBtn.interactable = true;
            sexBtn.interactable = true;
            huntBtn.interactable = true;
        }
        else
        {
            eduBtn.interactable = false;
            sexBtn.interactable = false;
            huntBtn.interactable = false;
        }
    }
}
