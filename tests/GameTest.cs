using System;
using System.IO;
using UnityEngine;
using Xunit;

//the scenes share the engine's static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//starts main_scene on fresh prefs as the example does, and keeps what the game logs
public abstract class GameTest
{
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        GoogleIAB.purchasesSucceed = false;
        GoogleIAB.purchases.Clear();
        ApplicationCommon.SelectedMakeupItem = MAKEUP_ITEMS.DRESS;
    }
    //what the game logged from the start or the last Run
    protected string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }
    protected static T Find<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }
    protected static Transform Find(string name)
    {
        return GameObject.Find(name).transform;
    }
}
