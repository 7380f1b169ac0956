/*
 * Sets up the game's managers when a scene starts. Start lets the first loader ever created become
 * the keeper and destroys the GameObject of any later one, then starts the init coroutine. That
 * coroutine works through a list of loading stages, and its one stage runs each manager's init in
 * a fixed order. In the game scene a callback then starts the game; in other scenes the managers
 * are only initialised.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameLoader : MonoBehaviour
{
    public enum typeOfLoading
    {
        initControllers,
    }

    public static bool Initialized = false;

    void Start()
    {
        if (!Initialized)
        {
            Initialized = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
        if (Application.loadedLevel == (int)Scenes.GameScene)
        {
            List<typeOfLoading> order = new List<typeOfLoading>();
            order.Add(typeOfLoading.initControllers);

            StartCoroutine(init(order, delegate () { OnLoadCompleted(); }));
        }
        else
        {
            List<typeOfLoading> order = new List<typeOfLoading>();
            order.Add(typeOfLoading.initControllers);
            StartCoroutine(init(order));
        }

    }


    /// <summary>
    /// Managers are initialised in list order (GameController, AssetManager, RewardManager,
    /// MusicManager, SoundManager), and the callback is invoked only after every stage has
    /// finished.
    /// </summary>
    IEnumerator init(List<typeOfLoading> list, Action callback = null) //load controllers
    {
        foreach (typeOfLoading t in list)
        {
            switch (t)
            {
                case typeOfLoading.initControllers:
                    yield return GameController.init();
                    yield return AssetManager.init();
                    yield return RewardManager.init();
					yield return MusicManager.init();
					yield return SoundManager.init();
                    break;
            }
        }
        

        if (callback != null)
            callback();

        yield return null;
    }


    void OnLoadCompleted()
    {
        StartCoroutine(GameController.Instance.startGame());
    }

}
