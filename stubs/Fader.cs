//Stand-in for the screen fader plugin: the fades pass at once, LoadLevel loads the scene through the engine.
using UnityEngine;

public class Fader
{
    public static Fader Instance;

    public static void SetupAsSquaredFader(int squares)
    {
        Instance = new Fader();
    }
    public Fader FadeIn(float time)
    {
        return this;
    }
    public Fader Pause(float time)
    {
        return this;
    }
    public Fader FadeOut(float time)
    {
        return this;
    }
    public Fader LoadLevel(string scene)
    {
        Engine.LoadLevel(scene);
        return this;
    }
}
