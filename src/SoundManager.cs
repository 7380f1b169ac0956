/*
 * Plays one-shot interface sounds through a single persistent AudioSource. init creates the
 * singleton and loads every clip from Resources. Each static play method then swaps the clip and
 * restarts the source, so a new sound cuts off whatever was playing. Calling a play method before
 * init runs leaves Instance null.
 */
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
    AudioClip heartBtn;
    AudioClip ProgressCom;

    AudioSource audioSource;
    public static IEnumerator init()
    {

        // Stops a second manager from being created if init runs more than once.
        if (Instance == null)
        {
            Debug.Log("Init SoundManager");
            var mgr = new GameObject();
            mgr.name = "SoundManager";
            mgr.AddComponent<SoundManager>();
            mgr.AddComponent<AudioSource>();
            // Clips play once; each play call restarts the source instead of layering sounds.
            mgr.GetComponent<AudioSource>().loop = false;
            // Keeps the manager alive across scene loads, so the static play methods go on working
            // in later scenes.
            DontDestroyOnLoad(mgr);

            Instance = mgr.GetComponent<SoundManager>();
            Instance.loadAudios();
        }



        yield return null;
    }
    void loadAudios()
    {
        audioSource = GetComponent<AudioSource>();
        // Paths are relative to a Resources folder; the as cast gives null if the asset is missing
        // or is not an AudioClip.
        button1 = Resources.Load("Music/ButtonClick") as AudioClip;
        button2 = Resources.Load("Music/ButtonClick2") as AudioClip;
        drag = Resources.Load("Music/Drag") as AudioClip;
        notice = Resources.Load("Music/Notice") as AudioClip;
        warning = Resources.Load("Music/Warning") as AudioClip;
        popup = Resources.Load("Music/Popup") as AudioClip;
        birth = Resources.Load("Music/Birth") as AudioClip;
        heartBtn = Resources.Load("Music/HeatBtn") as AudioClip;
        ProgressCom = Resources.Load("Music/ProgressComplete") as AudioClip;


    }
    public static void playButton1Sound()
    {
        // Setting a new clip stops any sound already playing on this shared source.
        Instance.audioSource.clip = Instance.button1;
        Instance.audioSource.Play();

    }

    public static void playButton2Sound()
    {
        Instance.audioSource.clip = Instance.button2;
        Instance.audioSource.Play();

    }
    public static void playDragSound()
    {
        Instance.audioSource.clip = Instance.drag;
        Instance.audioSource.Play();

    }
    public static void playNoticeSound()
    {
        Instance.audioSource.clip = Instance.notice;
        Instance.audioSource.Play();

    }
    public static void playWarningSound()
    {
        Instance.audioSource.clip = Instance.warning;
        Instance.audioSource.Play();

    }
    public static void playPopupSound()
    {
        Instance.audioSource.clip = Instance.popup;
        Instance.audioSource.Play();

    }
    public static void playProgressSound()
    {
        Instance.audioSource.clip = Instance.ProgressCom;
        Instance.audioSource.Play();

    }
    public static void playHeartBtnSound()
    {
        Instance.audioSource.clip = Instance.heartBtn;
        Instance.audioSource.Play();

    }
    public static void playBirthSound()
    {
        Instance.audioSource.clip = Instance.birth;
        Instance.audioSource.Play();

    }
}
