// The engine's part: builds the scenes of build index 0 (the menu with the level grid), 2 (a classic
// level) and 3 (an endless stage) in code, as the engine's scene files hold them. Objects that the
// scripts look up carry those names, the Inspector's fields are set here, and the art is blank,
// named placeholders.
using System;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Distance from the wheel's centre to the ring where Rim places the obstacles and apples.
    /// </summary>
    const float RimRadius = 1.5f;
    /// <summary>
    /// Both the Circle object's position and Rim use this centre, so AngleFromLanding, which reads
    /// Circle's position, gives back the angle that Rim was given.
    /// </summary>
    static readonly Vector3 WheelCentre = new Vector3(0, 2, 0);

    /// <summary>
    /// This must run before the first scene load. The Engine looks up the builder by build index,
    /// and an index with none registered, such as 1, throws KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, Menu);
        Engine.RegisterScene(2, () => Round(false));
        Engine.RegisterScene(3, () => Round(true));
    }

    /// <summary>
    /// The angle in degrees of an object on the wheel from the landing point straight below the
    /// wheel's centre, counter-clockwise, from -180 to 180.
    /// </summary>
    public static float AngleFromLanding(Transform item)
    {
        // Uses the first active object named Circle; if none is active, Find gives null and this
        // line throws NullReferenceException.
        var centre = GameObject.Find("Circle").transform.position;
        var p = item.position - centre;
        // Atan2(x, -y) measures from straight down: p = (0, -1.5) gives 0, p = (1.5, 0) gives 90,
        // p = (0, 1.5) gives 180 and p = (-1.5, 0) gives -90.
        return (float)(Math.Atan2(p.x, -p.y) * 180 / Math.PI);
    }

    /// <summary>An angle in degrees brought to -180 up to 180, e.g. a turn across 0.</summary>
    public static float Degrees(float angle) => (angle % 360 + 540) % 360 - 180;

    /// <summary>
    /// Fields are assigned after each AddComponent. That works because Engine.Load holds back Awake
    /// until this builder has returned, so every behaviour has its fields set before its Awake and
    /// Start run.
    /// </summary>
    static void Menu()
    {
        var canvas = Make("Canvas", null);
        canvas.AddComponent<Canvas>();
        var content = Make("Content", canvas.transform);
        // One button per level, named Level1 up to LevelN for N = loadlevel.MAX_LEVEL_COUNT, kept
        // in order, so array index i holds level i + 1.
        var levels = new Button[loadlevel.MAX_LEVEL_COUNT];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = MakeButton("Level" + (i + 1), content.transform);
            MakeText("Text", levels[i].transform);
        }
        var grid = Make("LevelGrid", null);
        grid.AddComponent<loadlevel>();
        // levelid receives the button array; loadlevel gets no field set here.
        grid.AddComponent<levelid>().levelButton = levels;

        var classic = MakeButton("Classic", canvas.transform);
        var jingdian = classic.gameObject.AddComponent<JinRuJingDian>();
        jingdian.jingdianButton = classic;
        // Loading starts inactive, so it is neither awoken nor found by name until something
        // activates it.
        jingdian.jiazaizhong = Make("Loading", canvas.transform, false);
        var endless = MakeButton("Endless", canvas.transform);
        endless.gameObject.AddComponent<JinRuWuJin>().wujinButton = endless;

        var apples = MakeText("Apples", canvas.transform);
        apples.gameObject.AddComponent<pingguoshu>().StartjizhongappleText = apples;
        var best = MakeText("BestScore", canvas.transform);
        best.gameObject.AddComponent<XianShiZuiGaoFen>().MaxScoreText = best;

        // BackgroundMusic is a root object, not under the Canvas, and is handed to shengyinClose
        // below as MusicSource.
        var music = Make("BackgroundMusic", null).AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "menu" };
        music.Play();
        var musicButton = MakeButton("MusicButton", canvas.transform);
        musicButton.gameObject.AddComponent<Image>().sprite = new Sprite { name = "music" };
        var sound = musicButton.gameObject.AddComponent<shengyinClose>();
        sound.CloseMusicBT = musicButton;
        sound.MusicSource = music;

        // Shop and Hint start active, and each is passed as the panel to the component on its own
        // close button, which sits inside it.
        var shop = Make("Shop", canvas.transform);
        var closeShop = MakeButton("CloseShop", shop.transform);
        var goumai = closeShop.gameObject.AddComponent<guanbigoumai>();
        goumai.CloseBT = closeShop;
        goumai.shangchengpanel = shop;
        var hint = Make("Hint", canvas.transform);
        var closeHint = MakeButton("CloseHint", hint.transform);
        var tishi = closeHint.gameObject.AddComponent<guanbitishi>();
        tishi.CloseTSBT = closeHint;
        tishi.TSpanel = hint;

        Make("Ads", null).AddComponent<Guanggao>();
    }

    /// <summary>Scene 2, or scene 3 when endless.</summary>
    static void Round(bool endless)
    {
        var camera = Make("Main Camera", null);
        // The tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var music = Make("Music", null);
        music.AddComponent<AudioSource>();
        // The AudioSource added just above sits on the same object; Music1, Music2 and Music3 get
        // clips named music1, hit and music3.
        var clips = music.AddComponent<Music>();
        clips.Music1 = new AudioClip { name = "music1" };
        clips.Music2 = new AudioClip { name = "hit" };
        clips.Music3 = new AudioClip { name = "music3" };

        var circle = Make("Circle", null);
        // With the centre at (0, 2, 0) and RimRadius 1.5, the landing point straight below is (0,
        // 0.5, 0).
        circle.transform.position = WheelCentre;
        circle.AddComponent<SpriteRenderer>();
        // stop and play capture the rotating component that matches the mode. Both branches assign
        // them, and the pause and continue listeners below call them.
        Action stop, play;
        if (endless)
        {
            // Endless rounds turn with WuJinRotateSelf and classic ones with RotateSelf; each gets
            // the wheel itself as ziji.
            var rotate = circle.AddComponent<WuJinRotateSelf>();
            rotate.ziji = circle;
            stop = rotate.OnStop;
            play = rotate.OnPlay;
        }
        else
        {
            var rotate = circle.AddComponent<RotateSelf>();
            rotate.ziji = circle;
            stop = rotate.OnStop;
            play = rotate.OnPlay;
        }
        circle.AddComponent<suijizhuanpan>().tupians = new[] { new Sprite { name = "wheel1" }, new Sprite { name = "wheel2" }, new Sprite { name = "wheel3" } };
        // Both points lie straight below WheelCentre on x = 0: StartPoint is 3 under the landing
        // point at y 0.5, and SpawnPoint is another 1 below that.
        Make("StartPoint", null).transform.position = new Vector3(0, -2.5f, 0);
        Make("SpawnPoint", null).transform.position = new Vector3(0, -3.5f, 0);

        // Prefabs: kept under an inactive holder, so they are neither found nor updated.
        var holder = Make("Prefabs", null, false).transform;
        // The prefabs themselves have activeSelf true; only the holder is inactive. The Engine's
        // Instantiate copies activeSelf and, with no parent given, puts the copy at the root, so
        // clones come out active.
        var knives = new GameObject[8];
        for (int i = 0; i < knives.Length; i++)
        {
            knives[i] = Make("Knife" + (i + 1), holder);
            var pin = knives[i].AddComponent<Pin>();
            // Each Pin gets distance 2, which is the rim radius plus 0.5.
            pin.distance = RimRadius + 0.5f;
            // Head sets a world position. Because the knife sits at the origin unturned, (0, 0.5,
            // 0) is also the head's local offset above its knife, which copies keep.
            var head = Head("Head", knives[i].transform, new Vector3(0, 0.5f, 0), "PinHead", 0.08f);
            // The head's behaviour is WuJinPinHead in endless rounds and PinHead in classic ones;
            // both carry the PinHead tag and a 0.08 circle.
            if (endless)
            {
                head.AddComponent<WuJinPinHead>();
            }
            else
            {
                head.AddComponent<PinHead>();
            }
        }
        // Stuck knives and apples on the rim, each at its own angle from the landing point.
        var obstacleAngles = new[] { 40, 110, 180, 250, 320 };
        var obstacles = new GameObject[obstacleAngles.Length];
        for (int i = 0; i < obstacles.Length; i++)
        {
            // Obstacles share the knife head's tag and radius, so two of these 0.08 circles
            // overlap when their centres are closer than 0.16. For example, angle 180 puts
            // Obstacle3 at the top, (0, 3.5, 0).
            obstacles[i] = Head("Obstacle" + (i + 1), holder, Rim(obstacleAngles[i]), "PinHead", 0.08f);
        }
        var appleAngles = new[] { 75, 145, 215 };
        var apples = new GameObject[appleAngles.Length];
        for (int i = 0; i < apples.Length; i++)
        {
            // Apples are tagged apple with a larger 0.12 radius. Apple1 at 75 degrees lies between
            // the obstacles at 40 and 110.
            apples[i] = Head("Apple" + (i + 1), holder, Rim(appleAngles[i]), "apple", 0.12f);
        }
        var tips = new GameObject[16];
        var whiteTips = new GameObject[16];
        var labels = new GameObject[16];
        // Tip, WhiteTip and Label objects come in sets of 16 that share an index, so Tip1,
        // WhiteTip1 and Label1 belong together.
        for (int i = 0; i < 16; i++)
        {
            tips[i] = Make("Tip" + (i + 1), holder);
            // A column at x = -2.5 rising 0.3 per index: Tip1 at y -4, Tip16 at y -4 + 0.3 × 15 =
            // 0.5. The matching WhiteTip takes the same spot.
            tips[i].transform.position = new Vector3(-2.5f, -4 + 0.3f * i, 0);
            whiteTips[i] = Make("WhiteTip" + (i + 1), holder);
            whiteTips[i].transform.position = tips[i].transform.position;
            var label = MakeText("Label" + (i + 1), holder);
            // Label texts count from 1 to match the object names, so Label16 reads 16. Labels are
            // left at the origin.
            label.text = (i + 1).ToString();
            labels[i] = label.gameObject;
        }

        var canvas = Make("Canvas", null);
        // The Canvas component is kept for LevelUp.canvas in classic rounds.
        var canvasComponent = canvas.AddComponent<Canvas>();
        var c = canvas.transform;
        var levelText = MakeText("LV", c);
        // T100 is the counter text: CenterText in both modes, and also numberText in classic
        // rounds.
        var count = MakeText("T100", c);
        MakeText("jinbishu", c);
        // FailPanel, AskPushAd, PauseMenu and, in classic rounds, WinPanel start inactive. Buttons
        // inside them cannot be clicked until the panel is shown, since Engine.Click runs onClick
        // only for an object active in the hierarchy.
        var fail = Make("FailPanel", c, false);
        // This Return button is shared: endless rounds pass it as huichengButton, and classic
        // rounds put it second in huicheng.
        var failReturn = MakeButton("Return", fail.transform);
        var ask = Make("AskPushAd", c, false).AddComponent<AskAdPanel>();
        // Sure and Cancel are created under the already inactive AskPushAd, so they stay inactive
        // in the hierarchy.
        ask.SureButton = MakeButton("Sure", ask.transform);
        ask.CancelButton = MakeButton("Cancel", ask.transform);
        var pause = MakeButton("Pause", c);
        var pauseMenu = Make("PauseMenu", c, false);
        var resume = MakeButton("Continue", pauseMenu.transform);
        var jixu = resume.gameObject.AddComponent<jixuButton>();
        jixu.jixuBT = resume;
        jixu.zantingMenu = pauseMenu;
        // The Inspector's events of the pause and continue buttons.
        pause.onClick.AddListener(() =>
        {
            // The menu is shown before the wheel stops. Nothing here hides it again; jixuButton
            // receives it as zantingMenu.
            pauseMenu.SetActive(true);
            stop();
        });
        // The lambda reads play at click time, after one of the branches above has set it.
        resume.onClick.AddListener(() => play());
        var levels = MakeButton("Levels", c);
        levels.gameObject.AddComponent<JingRuXuanZhe>().xuanzheguanqiaBT = levels;
        // Banner gets xiaoshi with no fields set.
        Make("Banner", c).AddComponent<xiaoshi>();

        var manager = Make("GameManager", null);
        var eyes = Make("Eyes", null);
        if (endless)
        {
            MakeText("wujinpingguoshu", fail.transform);
            MakeText("shechufeidaoshu", fail.transform);
            var stage = MakeText("Stage", c);
            // Only endless rounds add the Stage text, the two extra texts under FailPanel and a
            // BestScore text on the canvas.
            stage.gameObject.AddComponent<xianshiguanqiashu>().guanqiashuText = stage;
            // wujinGameManger and WuJinLevelUp both get the Circle and the T100 text, and
            // level.wujinfeidao links WuJinLevelUp to this manager.
            var wujin = manager.AddComponent<wujinGameManger>();
            wujin.pinPrefabs = knives;
            wujin.Circle = circle;
            wujin.CenterText = count;
            wujin.MaxScoreText = MakeText("BestScore", c);
            // Restart sits under FailPanel, so it stays inactive until that panel shows.
            wujin.chongxinbutton = MakeButton("Restart", fail.transform);
            wujin.huichengButton = failReturn;
            wujin.shibaijiesuan = fail;
            var level = eyes.AddComponent<WuJinLevelUp>();
            level.Centerballs = obstacles;
            level.CenterApples = apples;
            level.FeidaoTips = tips;
            level.FeidaoTipsBais = whiteTips;
            level.FeidaoTexts = labels;
            level.CenterText = count;
            level.Circle = circle;
            level.wujinfeidao = wujin;
        }
        else
        {
            var win = Make("WinPanel", c, false);
            MakeText("Winpingguoshu", win.transform);
            MakeText("losepingguoshu", fail.transform);
            var game = manager.AddComponent<GameManager>();
            game.chenggongjiesuan = win;
            game.chenggongxiayiguan = MakeButton("Next", win.transform);
            // Both Return buttons go into huicheng: the one on the win panel and the shared one on
            // the fail panel.
            game.huicheng = new[] { MakeButton("Return", win.transform), failReturn };
            game.shibaijiesuan = fail;
            game.chongxinbutton = MakeButton("Retry", fail.transform);
            game.pinPrefabs = knives;
            game.numberText = count;
            game.Circle = circle;
            var level = eyes.AddComponent<LevelUp>();
            level.Centerballs = obstacles;
            level.CenterApples = apples;
            level.FeidaoTips = tips;
            level.FeidaoTipsBais = whiteTips;
            level.FeidaoTexts = labels;
            // Only classic rounds give LevelUp the LV text and the Canvas component.
            level.LevelText = levelText;
            level.CenterText = count;
            level.canvas = canvasComponent;
            level.Circle = circle;
        }
        Make("Ads", null).AddComponent<Guanggao>();
    }

    /// <summary>
    /// Inverse of AngleFromLanding for a point on the rim: 0 gives the landing point (0, 0.5, 0),
    /// 90 gives (1.5, 2, 0) and 180 gives (0, 3.5, 0).
    /// </summary>
    static Vector3 Rim(float degrees)
    {
        double r = degrees * Math.PI / 180;
        return WheelCentre + new Vector3((float)(RimRadius * Math.Sin(r)), (float)(-RimRadius * Math.Cos(r)), 0);
    }

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent;
        // false keeps the holder and the hidden panels inactive from the start. Either way the
        // Engine's Awaken is called, but it does nothing while a scene is being built.
        obj.SetActive(active);
        return obj;
    }

    /// <summary>An object with a circle trigger at that world position.</summary>
    static GameObject Head(string name, Transform parent, Vector3 position, string tag, float radius)
    {
        // The object is made under its parent at the origin and then moved, so position is a world
        // point whatever the parent's offset.
        var head = Make(name, parent);
        head.transform.position = position;
        head.tag = tag;
        // The Engine's trigger check uses this collider; the radius decides how close another head
        // or apple must come to touch it.
        head.AddComponent<CircleCollider2D>().radius = radius;
        return head;
    }

    static Button MakeButton(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Button>();
    }

    static Text MakeText(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }
}
