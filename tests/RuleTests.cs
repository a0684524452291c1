/*
 * Checks the level rules that the jobs depend on. For each tier it checks that the rolled knife
 * count, wheel speed and obstacle count stay in range and that only boss levels reverse the spin;
 * it also checks that the last level replays itself and that unlocking only moves forward. Tests
 * write a scene's level key, load the scene, then read LevelUp or WuJinLevelUp and the Circle
 * object.
 */
using Xunit;

/// <summary>The rules that the jobs rest on: tiers and boss levels, the last level, unlocking.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// Each row gives the scene, the level, the knife and speed ranges and the boss obstacle count,
    /// where zero marks a plain level with one to three obstacles and no swing. For example, level
    /// 21 rolls 6 to 10 knives in scene 2 but 8 to 12 in scene 3.
    /// </summary>
    [Theory]
    [InlineData(2, 10, 8, 8, 130, 130, 3)]
    [InlineData(2, 21, 6, 10, 100, 140, 0)]
    [InlineData(2, 30, 10, 10, 140, 140, 3)]
    [InlineData(2, 81, 8, 12, 110, 140, 0)]
    [InlineData(2, 90, 12, 12, 140, 140, 4)]
    [InlineData(2, 151, 10, 14, 120, 140, 0)]
    [InlineData(2, 160, 14, 14, 150, 150, 5)]
    [InlineData(2, 251, 10, 14, 130, 150, 0)]
    [InlineData(2, 260, 14, 14, 160, 160, 5)]
    [InlineData(2, 351, 10, 16, 140, 160, 0)]
    [InlineData(2, 360, 16, 16, 160, 160, 5)]
    [InlineData(3, 10, 8, 8, 130, 130, 3)]
    [InlineData(3, 21, 8, 12, 110, 140, 0)]
    [InlineData(3, 30, 10, 10, 140, 140, 3)]
    [InlineData(3, 81, 10, 14, 120, 140, 0)]
    [InlineData(3, 90, 12, 12, 140, 140, 4)]
    [InlineData(3, 151, 10, 14, 130, 150, 0)]
    [InlineData(3, 160, 14, 14, 150, 150, 5)]
    public void TierSetsKnivesSpeedAndObstacles(int scene, int level, int minKnives, int maxKnives, int minSpeed, int maxSpeed, int bossObstacles)
    {
        UnityEngine.PlayerPrefs.SetInt(scene == 2 ? "DENGJI" : "WuJinDENGJI", level);
        Load(scene);

        int knives = scene == 2 ? LevelUp.XuYaoShu : WuJinLevelUp.XuYaoShu;
        var circle = Find("Circle");
        float speed = scene == 2 ? circle.GetComponent<RotateSelf>().speed : circle.GetComponent<WuJinRotateSelf>().speed;
        Assert.InRange(knives, minKnives, maxKnives);
        Assert.Equal(knives.ToString(), Text("T100"));
        Assert.InRange(speed, minSpeed, maxSpeed);
        Assert.InRange(OnWheel("PinHead").Length, bossObstacles > 0 ? bossObstacles : 1, bossObstacles > 0 ? bossObstacles : 3);
        if (scene == 2)
        {
            Assert.Equal(knives, Tips());
        }
        // Boss levels must swing both ways, and plain levels must turn one way only.
        Assert.Equal(bossObstacles > 0, Swings());
    }

    /// <summary>Whether the wheel turns both ways within five seconds.</summary>
    static bool Swings()
    {
        // Samples 300 frames and records whether any frame turned each way.
        bool back = false, forth = false;
        for (int i = 0; i < 300; i++)
        {
            float turn = FrameTurn();
            back |= turn < 0;
            forth |= turn > 0;
        }
        return back && forth;
    }

    [Theory]
    [InlineData(2, "DENGJI", 500)]
    [InlineData(3, "WuJinDENGJI", 200)]
    public void LastLevelReplaysItself(int scene, string key, int last)
    {
        UnityEngine.PlayerPrefs.SetInt(key, last);
        Load(scene);

        if (scene == 2)
        {
            // Calling OnWin on the last level and stepping one frame must reload the same scene
            // with the level key unchanged.
            Find("Eyes").GetComponent<LevelUp>().OnWin();
        }
        else
        {
            Find("Eyes").GetComponent<WuJinLevelUp>().OnWin();
        }
        UnityEngine.Engine.Frame();

        Assert.Equal(scene, Scene);
        Assert.Equal(last, UnityEngine.PlayerPrefs.GetInt(key));
        Assert.Equal(last.ToString(), Text("LV"));
    }

    [Fact]
    public void WinningALowerLevelKeepsTheLevelsUnlocked()
    {
        // Winning level 2 while curLevel is 5 must not lower it.
        UnityEngine.PlayerPrefs.SetInt("curLevel", 5);
        Load(0);
        Click("Level2");

        for (int i = LevelUp.XuYaoShu; i > 0; i--)
        {
            ThrowClear();
        }
        Wait(1);

        Assert.NotNull(Find("WinPanel"));
        Assert.Equal(5, UnityEngine.PlayerPrefs.GetInt("curLevel"));
    }

    [Fact]
    public void LastKnifeOnAKnifeLosesInsteadOfWinning()
    {
        Click("Classic");
        // Throws all but one knife clear, so the failing throw is the last knife.
        for (int i = LevelUp.XuYaoShu; i > 1; i--)
        {
            ThrowClear();
        }

        Fail();

        Assert.NotNull(Find("FailPanel"));
        Assert.Null(Find("WinPanel"));
        // A lost last knife unlocks nothing, so curLevel keeps its unset value of 0.
        Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("curLevel"));
    }
}
