/*
 * Shows a meat price on a locked slot and hands the unlock to GameController when stored meat is
 * enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockSlot : MonoBehaviour
{
    [SerializeField]
    private long unlockPrice;

    public void init(long price)
    {
        this.unlockPrice = price;
        GetComponentInChildren<Text>().text = "Meat: " + unlockPrice;

    }

    public void tryUnlock()
    {
        SoundManager.playButton1Sound();

        // Equal storage passes this check: 500 meat unlocks a slot priced 500.
        if (GameController.Instance.MeatStorage < this.unlockPrice)
        {
            GameController.Instance.showPopup("No Enough Food to Unlock!", "");
            return;
        }
        GameController.Instance.unlockSlot(this.unlockPrice);
    }
}
