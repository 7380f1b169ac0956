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
        var A = System.Enum.GetValues(typeof(T));
        T V = (T)A.GetValue(UnityEngine.Random.Range(0, A.Length));
        return V;
    }

    public static float Round(float value, int digits)
    {
        float mult = Mathf.Pow(10.0f, (float)digits);
        return Mathf.Round(value * mult) / mult;
    }

}
