/*
 * Opens a pause overlay that halts the game through CommonAPI. Both buttons resume the game first,
 * so going home never leaves it paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour
{
    public void init()
    {
        SoundManager.playPopupSound();
        gameObject.SetActive(true);
        CommonAPI.pause();
    }

    public void closeBtnClicked()
    {
        SoundManager.playButton1Sound();
        CommonAPI.resume();
        gameObject.SetActive(false);
    }
    public void homeBtnClicked()
    {
        SoundManager.playButton1Sound();
        CommonAPI.resume();
        GameController.Instance.QuitToHome();
    }
}
