/*
 * Shows a modal message that pauses the game through CommonAPI until closed. An empty button name
 * becomes Close, and the callback, replaced on each init, runs after the game resumes and the
 * panel hides.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PopupPanel : MonoBehaviour
{
    public Text content;
    public Text button;
    public Action callback;
    public void init(string btnName, string text, Action callback = null)
    {
        SoundManager.playPopupSound();
        gameObject.SetActive(true);
        if (btnName == string.Empty)
            btnName = "Close";

        content.text = text;

        button.text = btnName;
        this.callback = callback;
        CommonAPI.pause();
    }

    public void closeBtnClicked()
    {
        SoundManager.playButton1Sound();
        CommonAPI.resume();
        gameObject.SetActive(false);
        if (callback != null)
            callback();
    }
}
