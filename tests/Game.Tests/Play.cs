using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as a user does, through the Player's scenes and commands. The engine is static: one test at a time.
static class Play
{
    public static GameController Game => GameController.Instance;

    // A fresh start of the program on a scene, with the engine's Random seeded.
    public static void Start(int scene, int seed = 7)
    {
        // Cleared so each boot initialises again instead of reusing the previous test's state.
        GameLoader.Initialized = false;
        // A fixed seed gives the same people and stats on every run.
        Random.InitState(seed);
        Player.Boot(scene);
    }

    // The game scene started alone (GameLoader's own path), its goal popup closed.
    public static void NewGame(int seed = 7)
    {
        Start(2, seed);
        Do("wait 2", "click Close");
    }

    public static string Do(params string[] commands) => string.Concat(commands.Select(Player.Do));

    // Lets game time pass until the year comes, and shows the screen a frame later (the message box's next frame).
    public static string UntilYear(int year)
    {
        while (Game.RealTime < year) Do("wait 0.1");
        return Do("wait 0.1", "show");
    }

    /// <summary>
    /// Throws if every slot in LeftPanel holds an item.
    /// </summary>
    public static Slot FreeSlot() => GameObject.Find("LeftPanel").GetComponentsInChildren<Slot>().First(s => !s.HasItem());

    /// <summary>
    /// The "#" form is how commands refer to one object.
    /// </summary>
    public static string Id(Component c) => "#" + c.gameObject.GetInstanceID();
}
