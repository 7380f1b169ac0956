/*
 * Runs two paid training lanes that level up the person placed in them; each lane has its own
 * slot, button, slider and duration. A click checks the meat price, takes it, and starts a
 * coroutine. The coroutine locks dragging, moves the slider with scaled game time, and on
 * completion levels the person up by 1 or 2. Update enables each lane's button only while its slot
 * is occupied. While the panel is hidden, Update refreshes the red dot on the open button.
 * RewardManager can shorten both durations during play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrainPanel : MonoBehaviour
{
    [SerializeField]
    private Button goodBtn;
    [SerializeField]
    private Button normalBtn;
    [SerializeField]
    private Slot goodSlot;
    [SerializeField]
    private Slot normalSlot;
    [SerializeField]
    private Slider goodSlider;
    [SerializeField]
    private Slider normalSlider;
    [SerializeField]
    private Text goodtxt;
    [SerializeField]
    private Text normaltxt;
    [SerializeField]
    private Button trainButton;
    private float goodTrainTimer;
    private float normalTrainTimer;
    /// <summary>
    /// Public so research results can scale them; the training coroutines read them every frame.
    /// </summary>
    public float goodTrainDuration = 8;
    public float normalTrainDuration = 5;

    private int GOOD_TRAIN_PRICE = 800;
    private int NORMAL_TRAIN_PRICE = 400;

    #region public
    public void init()
    {
    }

    public void hide()
    {
        trainButton.interactable = true;
        // Scale, not SetActive, hides the panel, so training coroutines and Update keep running;
        // Update tests localScale.x to tell the two states apart.
        transform.localScale = new Vector3(0, 0, 0);

        if (isAllClean() == false)
        {
            trainButton.transform.Find("RedDot").gameObject.SetActive(true);
        }



    }
    public void show()
    {
        trainButton.interactable = false;
        transform.localScale = new Vector3(1, 1, 1);
        trainButton.transform.Find("RedDot").gameObject.SetActive(false);

    }
    #endregion

    #region internal

    /// <summary>
    /// A person whose DragHandler is still enabled is sitting idle in a slot. Training disables it,
    /// so only idle occupants make this false.
    /// </summary>
    public bool isAllClean()
    {
        if (normalSlot.transform.childCount > 0)
        {
            if (normalSlot.transform.GetChild(0).GetComponent<DragHandler>().enabled)
            {
                return false;
            }
        }

        if (goodSlot.transform.childCount > 0)
        {
            if (goodSlot.transform.GetChild(0).GetComponent<DragHandler>().enabled)
            {
                return false;
            }
        }


        return true;
    }

    public void clickGoodBtn()
    {
        SoundManager.playButton1Sound();
        if (checkIfCanTrain(GOOD_TRAIN_PRICE) == false)
        {
            GameController.Instance.showPopup("Not Enough Food", "");
            return;
        }

        // The price is taken before training starts and is kept even if the coroutine ends early.
        GameController.Instance.MeatStorage -= GOOD_TRAIN_PRICE;
        StartCoroutine(startGoodTrain());
    }

    public void clickNormalBtn()
    {
        SoundManager.playButton1Sound();

        if (checkIfCanTrain(NORMAL_TRAIN_PRICE) == false)
        {
            GameController.Instance.showPopup("Not Enough Food", "");
            return;
        }

        GameController.Instance.MeatStorage -= NORMAL_TRAIN_PRICE;
        StartCoroutine(startNormalTrain());
    }

    /// <summary>
    /// Requires strictly more meat than the price: with 800 stored, the 800 exclusive training is
    /// refused but the 400 normal one is allowed.
    /// </summary>
    public bool checkIfCanTrain(int price)
    {
        if (GameController.Instance.MeatStorage > price)
        {
            return true;
        }
        return false;
    }

    public IEnumerator startNormalTrain()
    {
        GameController.Instance.MessageBox.addMsg(normalSlot.GetComponentInChildren<Person>().Name + " doesnt want to go to <color=lime>school</color>");
        // Hiding the button blocks a second start on this lane until the coroutine finishes or
        // stops early.
        normalBtn.gameObject.SetActive(false);
        normalSlider.gameObject.SetActive(true);
        normalSlot.transform.GetChild(0).GetComponent<DragHandler>().enabled = false;
        float timer = 0;
        while (timer < normalTrainDuration)
        {
            //break if the training people is removed
            if (normalSlot.HasItem() == false)
            {
                normalBtn.gameObject.SetActive(true);
                normalSlider.gameObject.SetActive(false);
                yield break;
            }

            // With normalTrainDuration at 5 and GAME_SPEED at 1, the slider reaches 1 after 5
            // seconds of frame time.
            timer += Time.deltaTime * Constants.GAME_SPEED;

            normalSlider.value = timer / normalTrainDuration;
            yield return null;
        }

        normalSlot.transform.GetChild(0).GetComponent<DragHandler>().enabled = true;
        normalBtn.gameObject.SetActive(true);
        normalSlider.gameObject.SetActive(false);
        // Normal training raises the level by 1; startGoodTrain uses 2 for its longer, pricier
        // run.
        normalSlot.transform.GetChild(0).GetComponent<Person>().levelUp(1);
        GameController.Instance.MessageBox.addMsg(normalSlot.transform.GetChild(0).GetComponent<Person>().Name + " just <color=lime>graduated</color> from school !");
        SoundManager.playProgressSound();
        yield return null;
    }
    public IEnumerator startGoodTrain()
    {
        GameController.Instance.MessageBox.addMsg(goodSlot.GetComponentInChildren<Person>().Name + " doesnt want to go to <color=lime>school</color>");
        goodBtn.gameObject.SetActive(false);
        goodSlider.gameObject.SetActive(true);
        goodSlot.transform.GetChild(0).GetComponent<DragHandler>().enabled = false;
        float timer = 0;
        while (timer < goodTrainDuration)
        {
            //break if the training people is removed
            if (goodSlot.HasItem() == false)
            {
                goodBtn.gameObject.SetActive(true);
                goodSlider.gameObject.SetActive(false);
                yield break;
            }

            timer += Time.deltaTime * Constants.GAME_SPEED;

            goodSlider.value = timer / goodTrainDuration;
            yield return null;
        }

        goodSlot.transform.GetChild(0).GetComponent<DragHandler>().enabled = true;
        goodBtn.gameObject.SetActive(true);
        goodSlider.gameObject.SetActive(false);
        goodSlot.transform.GetChild(0).GetComponent<Person>().levelUp(2);
        GameController.Instance.MessageBox.addMsg(goodSlot.transform.GetChild(0).GetComponent<Person>().Name + " just <color=lime>graduated</color> from school !");
        SoundManager.playProgressSound();
        yield return null;
    }
    #endregion
    void Update()
    {
        // A scale of 1 means the panel is shown; the button labels are rewritten every frame from
        // the price fields.
        if (transform.localScale.x == 1)
        {
            goodBtn.interactable = goodSlot.transform.childCount > 0;
            normalBtn.interactable = normalSlot.transform.childCount > 0;
            goodBtn.GetComponentInChildren<Text>().text = "Exclusive Train (" + GOOD_TRAIN_PRICE + ")";
            normalBtn.GetComponentInChildren<Text>().text = "Normal Train (" + NORMAL_TRAIN_PRICE + ")";
        }
        else
        {
            // While the panel is hidden, the red dot follows idle occupants every frame, not only
            // when hide is called.
            if (isAllClean() == false)
            {
                trainButton.transform.Find("RedDot").gameObject.SetActive(true);
            }
            else
            {
                trainButton.transform.Find("RedDot").gameObject.SetActive(false);
            }
        }

    }

}
