using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    AudioClip button1;
    AudioClip button2;
    AudioClip drag;
    AudioClip notice;
    AudioClip warning;
    AudioClip popup;
    AudioClip birth;
    AudioClip HealthBtn;
    AudioClip ProgressCom;

    AudioSource ad;
    public static IEnumerator init()
    {

        if (Instance == null)
        {
            Debug.Log("Init SoundManager");
            var mgr = new GameObject();
            mgr.name = "SoundManager";
            mgr.AddComponent<SoundManager>();
            mgr.AddComponent<AudioSource>();
            mgr.GetComponent<AudioSource>().loop = false;
            DontDestroyOnLoad(mgr);

            Instance = mgr.GetComponent<SoundManager>();
            Instance.loadAudios();
        }



        yield return null;
    }
    void loadAudios()
    {
        ad = GetComponent<AudioSource>();
        button1 = Resources.Load("Music/ButtonClick") as AudioClip;
        button2 = Resources.Load("Music/ButtonClick2") as AudioClip;
        drag = Resources.Load("Music/Drag") as AudioClip;
        notice = Resources.Load("Music/Notice") as AudioClip;
        warning = Resources.Load("Music/Warning") as AudioClip;
        popup = Resources.Load("Music/Popup") as AudioClip;
        birth = Resources.Load("Music/Birth") as AudioClip;
        HealthBtn = Resources.Load("Music/HeatBtn") as AudioClip;
        ProgressCom = Resources.Load("Music/ProgressComplete") as AudioClip;


    }
    public static void playButton1Sound()
    {
        Instance.ad.clip = Instance.button1;
        Instance.ad.Play();

    }

    public static void playButton2Sound()
    {
        Instance.ad.clip = Instance.button2;
        Instance.ad.Play();

    }
    public static void playDragSound()
    {
        Instance.ad.clip = Instance.drag;
        Instance.ad.Play();

    }
    public static void playNoticeSound()
    {
        Instance.ad.clip = Instance.notice;
        Instance.ad.Play();

    }
    public static void playWarningSound()
    {
        Instance.ad.clip = Instance.warning;
        Instance.ad.Play();

    }
    public static void playPopupSound()
    {
        Instance.ad.clip = Instance.popup;
        Instance.ad.Play();

    }
    public static void playProgressSound()
    {
        Instance.ad.clip = Instance.ProgressCom;
        Instance.ad.Play();

    }
    public static void playHeartBtnSound()
    {
        Instance.ad.clip = Instance.HealthBtn;
        Instance.ad.Play();

    }
    public static void playBirthSound()
    {
        Instance.ad.clip = Instance.birth;
        Instance.ad.Play();

    }
}
