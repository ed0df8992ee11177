using UnityEngine;

public class Utils
{
    //the screen width that the lengths are given for
    const float design_width = 800;

    public static float getX(float x)
    {
        return x * Screen.width / design_width;
    }
}
