/*
 * Holds the shared enumerations. SceneLoader casts Scenes values to build indices, so their order
 * must match the build scene list.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Rarity
{
    common,
    rare,
    epic,
    legendary,
}
public enum AgeLevel
{
    small,
    young,
    middle,
    old
}

public enum Sex
{
    none,
    female,
    male
}

public enum GameGoal
{
    Population,
    Generation,
    Food,
    Year
}

public enum Scenes
{
    SplashScene,
    MenuScene,
    GameScene
}
