/*
 * Waits loadAfter seconds after start, then loads the menu scene by its build index.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
    [SerializeField]
    private int loadAfter = 3;

    // Use this for initialization
    void Start()
    {
        Invoke("loadMenu", loadAfter);
    }
    void loadMenu()
    {
        Application.LoadLevel((int)Scenes.MenuScene);
    }



}
