/*
 * On the first init only, creates a persistent object that loops the background music loaded from
 * Resources at Music/bgm; later calls just yield once. AudioSource priority 0 is the highest
 * priority Unity gives a source.
 */
using UnityEngine;
using System.Collections;


public class MusicManager : MonoBehaviour {

    public AudioClip BGM;    

	public static MusicManager Instance;

	public static IEnumerator init()
	{
		if (Instance == null) {

			Debug.Log ("Init MusicManager");

			var go = new GameObject ();
			go.name = "MusicManager";


			go.AddComponent<MusicManager> ();
			go.AddComponent<AudioSource> ();
            go.GetComponent<AudioSource>().volume = 0.16f;
            go.GetComponent<AudioSource>().priority = 0;
            DontDestroyOnLoad (go);

			Instance = go.GetComponent<MusicManager> ();

            Instance.BGM = Resources.Load("Music/bgm") as AudioClip;
            Instance.GetComponent<AudioSource>().clip = Instance.BGM;
            Instance.GetComponent<AudioSource>().loop = true;
            Instance.GetComponent<AudioSource>().Play();

        }

		yield return null;
	}

}
