/*
 * Shared tuning values read across the game: game speed, slot limits, Resources paths, rarity
 * colors and lookup tables for age levels and goal targets. AssetManager joins
 * PEOPLE_RESOURCE_ROOT_PATH with a folder name to reach each part folder. GAME_SPEED scales the
 * timer in GameController.Run, where a year passes each time the timer reaches 1, so at .5 a year
 * takes two seconds of scaled time. Most members are static fields that can be reassigned at
 * runtime; only the two slot counts are compile-time constants.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Constants
{
    // controls the whole game speed
    public static float GAME_SPEED = .5f;

    /// <summary>
    /// GameController.unlockSlot passes true to the inventory only when the slot count equals this
    /// value exactly.
    /// </summary>
    public const int POPULATION_MAX = 32;
    /// <summary>
    /// Both the slot count given to the inventory at start and the first population cap that
    /// checkIfCanSpawn checks against.
    /// </summary>
    public const int START_SLOTS = 3;

    // assets folder name
    public static string PEOPLE_RESOURCE_ROOT_PATH = "Art/People/";
    public static string FACE_FOLDER_NAME = "faces";
    public static string LIP_FOLDER_NAME = "lips";
    public static string NOSE_FOLDER_NAME = "noses";
    public static string EYE_FOLDER_NAME = "eyes";
    public static string HAIR_FOLDER_NAME = "hairs";
    public static string AGE_FOLDER_NAME = "age";
    public static string FEATURE_FOLDER_NAME = "feature";

    // rarity color
    public static Color common = new Color(0.6156863f, 0.6156863f, 0.6156863f);
    public static Color rare = new Color(0.007843138f, 0.40784314f, 0.9843137f);
    public static Color epic = new Color(0.8313726f, 0.05098039f, 0.7019608f);
    public static Color legend = new Color(0.90588236f, 0.5921569f, 0f);

    // Age Level: age value
    public static Dictionary<AgeLevel, int> AgeLevelData = new Dictionary<AgeLevel, int>()
    {
        { AgeLevel.small, 10 },
        { AgeLevel.young, 30 },
        { AgeLevel.middle, 60 },
        { AgeLevel.old, 80 }
    };

    // Game Goal: goal value
    public static Dictionary<GameGoal, int> GoalData = new Dictionary<GameGoal, int>()
    {
        { GameGoal.Year, 299 },
        { GameGoal.Generation, 100},
        { GameGoal.Population, 30},
        { GameGoal.Food, 9999999}
    };




}
