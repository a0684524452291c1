using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts at the menu with nothing saved, in the scenes that example/ builds, and plays
/// them with taps and clicks.
/// </summary>
public abstract class Play
{
    static Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), $"playerprefs-tests-{Environment.ProcessId}"));
        Scenes.Register();
    }

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(3);
        Load(0);
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static Transform Circle => GameObject.Find("Circle").transform;

    protected static void Load(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
        Engine.Frame();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string Text(string name) => Find(name).GetComponent<Text>().text;

    protected static bool Click(string name) => Engine.Click(Find(name).GetComponent<Button>());

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>The stuck knives and obstacles (tag "PinHead") or the apples (tag "apple") on the wheel.</summary>
    protected static Transform[] OnWheel(string tag)
    {
        return Circle.gameObject.GetComponentsInChildren<CircleCollider2D>().Where(c => c.tag == tag).Select(c => c.transform).ToArray();
    }

    /// <summary>
    /// Taps in the first frame in which a knife thrown then meets the wheel as `ok` asks, given
    /// where each item will be by then (degrees from the landing point); then lets it land.
    /// </summary>
    protected static void ThrowWhen(Func<Func<Transform, float>, bool> ok)
    {
        Wait(0.2f);
        var pin = Find("Knife1(Clone)").GetComponent<Pin>();
        float rise = Circle.position.y - pin.distance - Find("StartPoint").transform.position.y;
        int flight = (int)Math.Ceiling(rise / (pin.speed / 60));
        for (int i = 0; i < 600; i++)
        {
            float turn = FrameTurn();
            if (ok(item => Scenes.Degrees(Scenes.AngleFromLanding(item) + flight * turn)))
            {
                Engine.Tap();
                Wait(0.3f);
                return;
            }
        }
        throw new InvalidOperationException("no moment to throw");
    }

    protected static void ThrowClear()
    {
        ThrowWhen(at => OnWheel("PinHead").Concat(OnWheel("apple")).All(item => Math.Abs(at(item)) > 10));
    }

    protected static void ThrowOnto(Transform item)
    {
        ThrowWhen(at => Math.Abs(at(item)) < 1.5f);
    }

    /// <summary>Throws onto a stuck knife, turns the continue offer down and waits for the fail panel.</summary>
    protected static void Fail()
    {
        ThrowOnto(OnWheel("PinHead")[0]);
        Click("Cancel");
        Wait(2.5f);
    }

    /// <summary>The knife tip icons that still show.</summary>
    protected static int Tips() => LevelUp.feidaoEnemy.Count(tip => tip && tip.activeSelf);

    /// <summary>Runs one frame and gives the wheel's turn over it, in degrees.</summary>
    protected static float FrameTurn()
    {
        float before = Circle.eulerAngles.z;
        Engine.Frame();
        return Scenes.Degrees(Circle.eulerAngles.z - before);
    }
}
