using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's main menu with a fixed seed and PlayerPrefs in a folder of the test's own;
/// an exception printed during the test fails it.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly List<string> exceptions = new List<string>();

    protected GameTest()
    {
        PlayerPrefs.folder = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());
        Application.logMessageReceived += Log;
        Host.Start(1);
    }

    void Log(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception) exceptions.Add(condition + Environment.NewLine + stackTrace);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= Log;
        Engine.Reset();
        Assert.Empty(exceptions);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Run(command);
    }

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    protected static T One<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static string Text(string name) => Get<Text>(name)?.text ?? Get<TMP_Text>(name).text;
    protected static bool Shown(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.name == name);
    protected static MoveToWaypoint Player => One<TurnController>().player;
    protected static FridgeMagnetsManager PlayerFridge => Get<FridgeMagnetsManager>("Player fridge");
    protected static Image Magnet(string country) => PlayerFridge.transform.Find(country).GetComponent<Image>();

    protected static void WaitUntil(Func<bool> done, float seconds = 20)
    {
        for (float t = 0; t < seconds && !done(); t += Host.Step) Host.Wait(Host.Step);
        Assert.True(done());
    }

    /// <summary>Unlocks the country as a roll would, then clicks it and waits for the arrival.</summary>
    protected static void WalkTo(string country)
    {
        int right = (Get<MoveToCountryTileHandler>(country).countryIndex - Player._currentCountryIndex + 15) % 15;
        Player.UnlockCountriesToMove(right <= 7 ? right : 15 - right);
        Run("click " + country);
        WaitUntil(() => !Player.moveAllowed);
    }

    /// <summary>Walks to the country and draws a card of the given kind.</summary>
    protected static EventController DrawCard(string country, bool minigame)
    {
        WalkTo(country);
        var events = One<EventController>();
        Scenes.Set(events, ("minigameProbability", minigame ? 100 : 0));
        Run("click Event button");
        return events;
    }
}
