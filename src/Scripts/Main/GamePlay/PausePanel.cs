using UnityEngine;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour
{
    public void init()
    {
        SounManager.playPopupSound();
        gameObject.SetActive(true);
        CommonAPI.pause();
    }

    public void closeBtnClicked()
    {
        SounManager.playButton1Sound();
        CommonAPI.resume();
        gameObject.SetActive(false);
    }
    public void homeBtnClicked()
    {
        SounManager.playButton1Sound();
        CommonAPI.resume();
        GameController.Instance.QuitToHome();
    }
}
