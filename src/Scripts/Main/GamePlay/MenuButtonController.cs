using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MenuButtonController : MonoBehaviour {

    AsyncOperation asyncLoad;

    void Start () {
		StartCoroutine (LoadYourAsyncScene ());
	}

	public void loadGameScene(){
        SoundManager.playButton2Sound();
        // Requires Start to have run so that asyncLoad is set.
        asyncLoad.allowSceneActivation = true;
	}

	IEnumerator LoadYourAsyncScene()
	{
		// The Application loads the Scene in the background as the current Scene runs.
		// This is particularly good for creating loading screens.
		asyncLoad = SceneManager.LoadSceneAsync ((int)Scenes.GameScene);
		// With activation held, the scene loads in the background and isDone stays false until
		// loadGameScene releases it.
		asyncLoad.allowSceneActivation = false;
		// Wait until the asynchronous scene fully loads
		while (!asyncLoad.isDone)
		{
			yield return null;
		}
	}
}
