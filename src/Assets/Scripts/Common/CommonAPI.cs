/*
 * Static helpers for pausing through the time scale, picking a random enum value and rounding a
 * float to a number of decimal places.
 */
using UnityEngine;

public static class CommonAPI
{

    public static void resume()
    {
        Time.timeScale = 1;
    }

    public static void pause()
    {
        Time.timeScale = 0;
    }

    public static T GetRandomEnum<T>()
    {
        var values = System.Enum.GetValues(typeof(T));
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }

    public static float Round(float value, int digits)
    {
        float mult = Mathf.Pow(10.0f, digits);
        // Example: Round(9.9667f, 1) scales to 99.667, rounds that to 100, then returns 10.
        return Mathf.Round(value * mult) / mult;
    }

}
