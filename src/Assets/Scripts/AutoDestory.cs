/*
 * Destroys its own GameObject a set number of seconds after Start.
 */
using UnityEngine;

public class AutoDestory : MonoBehaviour
{
    [SerializeField]
    private int destoryAfter = 3;

    // Use this for initialization
    void Start()
    {
        // Invoke counts scaled time, so the countdown halts while the time scale is 0.
        Invoke("destorySelf", destoryAfter);
    }

    private void destorySelf()
    {
        Destroy(gameObject);
    }

}
