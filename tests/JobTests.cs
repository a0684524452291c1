/*
 * Drives the game through its scenes and checks each job by what it shows. Menu buttons lead from
 * scene 0 to scene 2 for Classic or scene 3 for Endless, throws change the knife counter and the
 * wheel, and wins or fails open their panels. Most tests start by clicking a menu button, so they
 * rely on the menu being open at the start; the others write PlayerPrefs keys and then call Load
 * so the scene reads them. Asserts that use InRange allow for the random rolls each level makes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each of the game's jobs, played from the menu.</summary>
public class JobTests : Play
{
    [Fact]
    public void LevelGridOpensTheUnlockedLevels()
    {
        // The grid labels run from 1 to 500, and with no saved progress every level after the
        // first is locked.
        Assert.Equal("1", Find("Level1").transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("500", Find("Level500").transform.Find("Text").GetComponent<Text>().text);
        Assert.False(Find("Level2").GetComponent<Button>().interactable);
        // Saving curLevel as 3 and reloading scene 0 unlocks levels up to 3. Level4 stays locked,
        // so its click reports false and the scene stays at 0.
        PlayerPrefs.SetInt("curLevel", 3);
        Load(0);

        Assert.False(Click("Level4"));
        Assert.Equal(0, Scene);
        // Opening level 3 stores it under DENGJI, and the level scene reads that key back for its
        // LV label.
        Assert.True(Click("Level3"));
        Assert.Equal(2, Scene);
        Assert.Equal(3, PlayerPrefs.GetInt("DENGJI"));
        Assert.Equal("3", Text("LV"));
    }

    [Fact]
    public void ClassicOpensAtTheSavedLevel()
    {
        // With nothing saved, Classic starts at level 1.
        Assert.Equal(1, PlayerPrefs.GetInt("DENGJI"));
        var loading = Find("Canvas").transform.Find("Loading").gameObject;

        Click("Classic");

        // The Loading object under Canvas is shown when the level scene is requested.
        Assert.True(loading.activeSelf);
        Assert.Equal(2, Scene);
        Assert.Equal("1", Text("LV"));
    }

    [Fact]
    public void EndlessRollsAFreshRun()
    {
        Click("Endless");

        Assert.Equal(3, Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("WuJinDENGJI"));
        // Each Endless run rolls its knife count, speed and zhuangtai into these keys; the ranges
        // are the bounds for the first stage.
        Assert.InRange(PlayerPrefs.GetInt("WuJinxuyaoshu"), 6, 10);
        Assert.InRange(PlayerPrefs.GetFloat("WuJinsudu"), 100, 140);
        Assert.InRange(PlayerPrefs.GetInt("WuJinzhuangtai"), 1, 2);
        Assert.Equal("1", Text("LV"));
    }

    [Fact]
    public void ClassicLevelSetsUpTheWheel()
    {
        Click("Classic");

        // LevelUp.XuYaoShu holds the rolled knife count, which must match the T100 counter,
        // GameManager.number and the tips row.
        int knives = LevelUp.XuYaoShu;
        Assert.InRange(knives, 5, 8);
        Assert.Equal(knives.ToString(), Text("T100"));
        Assert.Equal(knives, Find("GameManager").GetComponent<GameManager>().number);
        Assert.Equal(knives, Tips());
        var wheel = Find("Circle").GetComponent<RotateSelf>();
        Assert.InRange(wheel.speed, 90, 120);
        Assert.InRange(wheel.zhuangtai, 1, 2);
        // A plain level puts one to three PinHead obstacles and up to three apples on the wheel.
        Assert.InRange(OnWheel("PinHead").Length, 1, 3);
        Assert.InRange(OnWheel("apple").Length, 0, 3);
    }

    [Fact]
    public void TapThrowsTheWaitingKnife()
    {
        Click("Classic");
        int knives = LevelUp.XuYaoShu;
        // The counter must be unchanged after a pause and continue round trip.
        Click("Pause");
        Click("Continue");
        Assert.Equal(knives.ToString(), Text("T100"));

        // Two clear throws lower the counter and the tips row by two and leave two Pin objects
        // stuck in the wheel.
        ThrowClear();
        ThrowClear();

        Assert.Equal((knives - 2).ToString(), Text("T100"));
        Assert.Equal(knives - 2, Tips());
        var stuck = Circle.gameObject.GetComponentsInChildren<Pin>();
        Assert.Equal(2, stuck.Length);
        // A stuck knife turns with the wheel, so its angle changes after a tenth of a second.
        float angle = Scenes.AngleFromLanding(stuck[0].transform);
        Wait(0.1f);
        Assert.NotEqual(angle, Scenes.AngleFromLanding(stuck[0].transform));
    }

    /// <summary>
    /// Both modes score apples, but Classic counts the round's apples on GameManager while Endless
    /// keeps them in PingGuoShu.
    /// </summary>
    [Theory]
    [InlineData("Classic")]
    [InlineData("Endless")]
    public void KnifeOnAnAppleScoresIt(string mode)
    {
        Click(mode);
        var apple = OnWheel("apple").First();

        ThrowOnto(apple);

        Assert.DoesNotContain(apple, OnWheel("apple"));
        Assert.Equal("1", Text("jinbishu"));
        Assert.Equal(1, PlayerPrefs.GetInt("jizhongapple"));
        Assert.Equal(1, mode == "Classic" ? Find("GameManager").GetComponent<GameManager>().huodepingguoshu : PlayerPrefs.GetInt("PingGuoShu"));
    }

    [Fact]
    public void LastKnifeWinsAndOpensTheNextLevel()
    {
        Click("Classic");
        int knives = LevelUp.XuYaoShu;
        ThrowOnto(OnWheel("apple").First());
        // The apple hit already used one knife, so the loop throws knives - 1 more; with 6 knives
        // that is one apple throw plus five clear throws.
        for (int i = 1; i < knives; i++)
        {
            ThrowClear();
        }

        // Half a second after the last knife the wheel spins at 300. Half a second later the win
        // panel shows the apple and curLevel has moved to 2.
        Wait(0.5f);
        Assert.Equal(300, Find("Circle").GetComponent<RotateSelf>().speed);
        Wait(0.5f);
        Assert.Equal("1", Text("Winpingguoshu"));
        Assert.Equal(2, PlayerPrefs.GetInt("curLevel"));

        // Next loads level 2 by writing it into DENGJI.
        Click("Next");
        Assert.Equal(2, PlayerPrefs.GetInt("DENGJI"));
        Assert.Equal("2", Text("LV"));
    }

    [Fact]
    public void KnifeOnAKnifeFailsTheRound()
    {
        Click("Classic");

        // Hitting an obstacle plays the hit clip and first offers an ad to continue; Cancel
        // declines it, which stops the wheel.
        ThrowOnto(OnWheel("PinHead")[0]);

        var sound = Find("Music").GetComponent<AudioSource>();
        Assert.Equal("hit", sound.clip.name);
        Assert.True(sound.isPlaying);
        Assert.NotNull(Find("AskPushAd"));
        Click("Cancel");
        Assert.False(Find("Circle").GetComponent<RotateSelf>().enabled);
        // After 2.5 seconds the camera size and background red have settled and the fail panel
        // shows zero apples.
        Wait(2.5f);
        Assert.InRange(Camera.main.orthographicSize, 3.99f, 4.01f);
        Assert.InRange(Camera.main.backgroundColor.r, 0.99f, 1);
        Assert.Equal("0", Text("losepingguoshu"));

        // Retry reloads scene 2 at the same level.
        Click("Retry");
        Assert.Equal(2, Scene);
        Assert.Equal("1", Text("LV"));
    }

    [Fact]
    public void AdContinuesTheRoundOncePerRound()
    {
        Click("Classic");
        int knives = LevelUp.XuYaoShu;
        ThrowOnto(OnWheel("PinHead")[0]);

        // Sure accepts the ad and resumes the same round. The knife that hit stays spent, so one
        // more clear throw leaves knives - 2.
        Click("Sure");
        Assert.Null(Find("AskPushAd"));
        ThrowClear();
        Assert.Equal((knives - 2).ToString(), Text("T100"));

        // A second hit in the same round skips the offer and goes straight to the fail panel.
        ThrowOnto(OnWheel("PinHead")[0]);
        Assert.Null(Find("AskPushAd"));
        Assert.False(Find("Circle").GetComponent<RotateSelf>().enabled);
        Wait(2.5f);
        Assert.NotNull(Find("FailPanel"));
    }

    [Fact]
    public void EndlessStageCountsThrowsAndLoadsTheNext()
    {
        // Seeding MaxScore with 3 checks that it only rises once FeiDaoShu passes it: it stays 3
        // after throws 1 to 3 and becomes 4 after throw 4.
        PlayerPrefs.SetInt("MaxScore", 3);
        Click("Endless");
        int knives = WuJinLevelUp.XuYaoShu;

        for (int i = 1; i <= knives; i++)
        {
            ThrowClear();
            Assert.Equal(i, PlayerPrefs.GetInt("FeiDaoShu"));
            Assert.Equal(System.Math.Max(3, i), PlayerPrefs.GetInt("MaxScore"));
        }
        Assert.Equal(knives.ToString(), Text("BestScore"));
        // Clearing the stage loads scene 3 again with WuJinDENGJI at 2. FeiDaoShu carries over, so
        // the next throw makes it knives + 1.
        Wait(1.5f);

        Assert.Equal(3, Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("WuJinDENGJI"));
        Assert.Equal("2", Text("LV"));
        ThrowClear();
        Assert.Equal(knives + 1, PlayerPrefs.GetInt("FeiDaoShu"));
    }

    [Fact]
    public void EndlessFailureShowsTheRunAndStartsOver()
    {
        Click("Endless");
        ThrowClear();
        // After one clear throw and the failing one, the fail panel reports two knives thrown.
        Fail();

        Assert.Equal("0", Text("wujinpingguoshu"));
        Assert.Equal("2", Text("shechufeidaoshu"));
        // Restart begins a fresh run at stage 1 with FeiDaoShu reset to 0, while MaxScore keeps
        // the best of 2.
        Click("Restart");
        Assert.Equal(3, Scene);
        Assert.Equal("1", Text("LV"));
        Assert.Equal(0, PlayerPrefs.GetInt("FeiDaoShu"));
        Assert.Equal(2, PlayerPrefs.GetInt("MaxScore"));

        Fail();
        // Going back to the menu deletes FeiDaoShu, and the menu still shows the best score.
        Click("Return");
        Assert.Equal(0, Scene);
        Assert.False(PlayerPrefs.HasKey("FeiDaoShu"));
        Assert.Equal("2", Text("BestScore"));
    }

    [Fact]
    public void MenuAndStageShowTheirCounts()
    {
        // Each scene reads these saved counts when it loads, so they are set before Load.
        PlayerPrefs.SetInt("jizhongapple", 7);
        PlayerPrefs.SetInt("MaxScore", 12);
        Load(0);
        Assert.Equal("7", Text("Apples"));
        Assert.Equal("12", Text("BestScore"));

        PlayerPrefs.SetInt("WuJinDENGJI", 5);
        Load(3);
        Assert.Equal("5", Text("Stage"));
    }

    [Fact]
    public void MusicButtonTurnsTheMusicOffAndOn()
    {
        var music = Find("BackgroundMusic").GetComponent<AudioSource>();
        var icon = Find("MusicButton").GetComponent<Image>();

        // Each click toggles both the background AudioSource and the button sprite.
        Click("MusicButton");
        Assert.False(music.enabled);
        Assert.Equal("music-close", icon.sprite.name);

        Click("MusicButton");
        Assert.True(music.enabled);
        Assert.Equal("music", icon.sprite.name);
    }

    [Fact]
    public void PanelsAndButtonsDoTheirPart()
    {
        Click("CloseShop");
        Click("CloseHint");
        Assert.Null(Find("Shop"));
        Assert.Null(Find("Hint"));

        Click("Classic");
        Assert.NotNull(Find("Circle").GetComponent<SpriteRenderer>().sprite);
        Assert.NotNull(Find("Banner"));
        // The level banner is gone within 0.6 seconds.
        Wait(0.6f);
        Assert.Null(Find("Banner"));

        Click("Pause");
        Assert.NotNull(Find("PauseMenu"));
        // While paused the wheel angle holds still, and after Continue it moves again.
        float angle = Circle.eulerAngles.z;
        Wait(0.2f);
        Assert.Equal(angle, Circle.eulerAngles.z);
        Click("Continue");
        Assert.Null(Find("PauseMenu"));
        Wait(0.2f);
        Assert.NotEqual(angle, Circle.eulerAngles.z);

        Click("Levels");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void ReturnShowsAnInterstitialInTheMenu()
    {
        Click("Classic");
        Fail();

        Click("Return");
        Assert.Equal(0, Scene);
        // Return sets Guanggao.isshowad for the menu, and the flag is cleared one frame later.
        Assert.True(Guanggao.isshowad);
        Engine.Frame();
        Assert.False(Guanggao.isshowad);
    }
}
