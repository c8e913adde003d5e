/*
 * Runs title-screen and helper components in scenes built in code. The tests cover data set on the
 * first and every start, the title's choice buttons and rule pages, the fading scene change,
 * objects kept across loads, camera letterboxing, the share button, small UI helpers, falling and
 * animated effects, and the text and URL helpers. load registers a builder, loads its scene and
 * returns what the builder made, giving each test handles to its parts. startApp models a new
 * launch by resetting the engine while keeping PlayerPrefs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TitleAndHelperTests : SceneTest
{
    /// <summary>
    /// The builder runs during LoadScene, so the captured value is set by the time it is returned.
    /// </summary>
    static T load<T>(string sceneName, System.Func<T> build)
    {
        T made = default(T);
        EngineHost.RegisterScene(sceneName, () => made = build());
        EngineHost.LoadScene(sceneName);
        return made;
    }

    /// <summary>
    /// Models a new launch: the engine is reset but PlayerPrefs are not, so saved data carries
    /// over.
    /// </summary>
    void startApp()
    {
        EngineHost.Reset();
        load("Title", () => { Make("Sound").AddComponent<SoundManager>(); Make("Init").AddComponent<InitData>(); return Make("FPS").AddComponent<FPSSetting>(); });
        EngineHost.Frame();
    }

    [Fact]
    public void TheAppsStartSetsUpTheFirstStartAndResetsThePlayEachTime()
    {
        // The first start writes version 100, opens stage 1 and stores a sound level of 0, with
        // the listener at full volume and 60 frames per second.
        startApp();
        Assert.Equal(100, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_VERSION));
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE));
        // The default of 5 means a result of 0 proves the key was written.
        Assert.Equal(0f, PlayerPrefs.GetFloat(DataKey.DATAKEY_FLOAT_SOUND, 5f));
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(60, Application.targetFrameRate);

        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE, 7);
        PlayerPrefs.SetFloat(DataKey.DATAKEY_FLOAT_SOUND, -80f);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_MODE, 2);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER, 8);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE, 5);
        PlayerPrefsX.SetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE, true);
        // A later start keeps the open stage and the saved mute. It puts mode, clear ball,
        // selected stage and the hole choice back to 0, 9, 1 and false.
        startApp();
        Assert.Equal(7, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE));
        Assert.Equal(9, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER));
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE));
        Assert.False(PlayerPrefsX.GetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE));
    }

    [Fact]
    public void TheTitleButtonsSaveTheChoicesAndTheRulesStepWithinTheirEnds()
    {
        List<GameObject> arrows = null;
        List<Sprite> rules = Enumerable.Range(0, 3).Select(i => new Sprite { name = "rule" + i }).ToList();
        Image image = null;
        TitleChangeRuleDescription description = load("Title", () =>
        {
            arrows = new List<GameObject> { Make("RightArrow"), Make("LeftArrow") };
            image = Make("RuleImage").AddComponent<Image>();
            return Make("Rules").AddComponent<TitleChangeRuleDescription>().Wire("_arrowList", arrows).Wire("_ruleImageList", rules).Wire("_ruleImage", image);
        });
        // Eight-ball mode is saved as 1 with clear ball 8, and HARD as 2.
        new GameObject("Start").AddComponent<TitleStartButton>().Wire("_gameMode", ConstData.GAME_MODE.MODE_EIGHTBALL).Wire("_clearNumber", 8).clickStartButton();
        new GameObject("Hard").AddComponent<TitleDifficultButton>().Wire("_difficult", ConstData.ENEMY_STRONG.HARD).clickDifficultButton();
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MODE));
        Assert.Equal(8, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER));
        Assert.Equal(2, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG));

        // Arrow index 0 is right and 1 is left. From rule0, right twice reaches rule2 and hides
        // the right arrow, and a third right stays put. Left then steps back to rule0, where the
        // left arrow hides and a further left stays.
        string[] steps = { "R", "R", "R", "L", "L", "L" };
        string[] shown = { "rule1", "rule2", "rule2", "rule1", "rule0", "rule0" };
        bool[][] arrowsShown = { new[] { true, true }, new[] { false, true }, new[] { false, true }, new[] { true, true }, new[] { true, false }, new[] { true, false } };
        for (int i = 0; i < steps.Length; i++)
        {
            if (steps[i] == "R") description.clickRightArrow(); else description.clickLeftArrow();
            Assert.Equal(shown[i], image.sprite.name);
            Assert.Equal(arrowsShown[i], arrows.Select(a => a.activeSelf));
        }
    }

    [Fact]
    public void ASceneChangeFadesOutLoadsTheSceneAndFadesBackWithTouchesOffInBetween()
    {
        GameObject next = null;
        ChangeScene change = load("Title", () =>
        {
            GameObject system = Make("System");
            system.AddComponent<FadeManager>();
            system.AddComponent<EventSystem>();
            system.AddComponent<DontDestoryObject>();
            return Make("StartButton").AddComponent<ChangeScene>().Wire("_sceneName", "Game").Wire("_fadeTime", 1f).Wire("_fadeColor", Color.red);
        });
        EngineHost.RegisterScene("Game", () => next = Make("Table"));
        // Starting the change begins a fade and turns touches off through the EventSystem.
        change.changeScene();
        Assert.True(FadeManager.Instance.isFading());
        Assert.False(EventSystem.current.enabled);

        List<float> alphas = new List<float>();
        int loadedAt = -1;
        for (int i = 0; i < 120 && FadeManager.Instance.isFading(); i++)
        {
            EngineHost.Frame();
            if (next != null && loadedAt < 0) loadedAt = i;
            // On every frame, touches are off exactly while the fade runs.
            Assert.Equal(FadeManager.Instance.isFading(), !EventSystem.current.enabled);
            if (!FadeManager.Instance.isFading()) break;
            // One colour is drawn per frame, always red; only its alpha varies.
            Color drawn = GUI.drawnColors.Single();
            Assert.Equal(new Color(1f, 0f, 0f, drawn.a), drawn);
            alphas.Add(drawn.a);
        }
        Assert.False(FadeManager.Instance.isFading());
        Assert.True(EventSystem.current.enabled);
        // With a 1 second fade, the scene loads between frames 30 and 36, and alpha rises without
        // dropping to a peak of 1 before that. It then falls to at most 0.05, all within 60 to 70
        // frames.
        Assert.InRange(loadedAt, 30, 36);
        Assert.Equal(1f, alphas.Max());
        Assert.True(alphas.Take(loadedAt).SequenceEqual(alphas.Take(loadedAt).OrderBy(a => a)));
        Assert.InRange(alphas.Last(), 0f, 0.05f);
        Assert.InRange(alphas.Count, 60, 70);
    }

    /// <summary>
    /// Each scene's builder makes a kept object with a BGMChanger child. The copy that comes with
    /// Game is destroyed along with its child a frame later. The first one survives both that load
    /// and a return to Title.
    /// </summary>
    [Fact]
    public void KeptObjectsStayOnceAndTheCopiesThatComeWithAScenesDestroyThemselves()
    {
        System.Func<GameObject[]> build = () =>
        {
            GameObject keeper = Make("Keeper");
            keeper.AddComponent<DontDestoryObject>();
            GameObject bgm = Make("BGMChanger", keeper);
            bgm.AddComponent<BGMChanger>();
            return new[] { keeper, bgm };
        };
        GameObject[] first = load("Title", build);
        GameObject[] copies = load("Game", build);
        EngineHost.Frame();
        Assert.True(first[0]);
        Assert.False(copies[0]);
        Assert.False(copies[1]);
        Assert.True(first[1]);
        EngineHost.LoadScene("Title");
        Assert.True(first[0]);
    }

    [Theory]
    [InlineData(768, 1024, 0.124f, 0f, 0.751f, 1f)]
    [InlineData(640, 1400, 0f, 0.094f, 1f, 0.811f)]
    public void CameraAspectLetterboxesTheCameraThenRemovesItself(int width, int height, float x, float y, float w, float h)
    {
        EngineHost.SetScreen(width, height);
        Camera camera = load("Title", () => { GameObject go = Make("Camera"); go.AddComponent<CameraAspect>(); return go.AddComponent<Camera>(); });
        // Rect values are rounded to 3 places. Both cases agree with a 640:1136 ratio: 768/1024 =
        // 0.75 against 640/1136 ≈ 0.563 gives width 0.751 and x = (1 - 0.751) / 2 ≈ 0.124, and
        // 640/1400 ≈ 0.457 gives height 0.811 and y ≈ 0.094.
        Assert.Equal(new[] { x, y, w, h }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height }.Select(v => (float)System.Math.Round(v, 3)));
        EngineHost.Frame();
        // After one frame the component has removed itself.
        Assert.Null(camera.GetComponent<CameraAspect>());
    }

    [Fact]
    public void TheShareButtonCopiesTheHeaderImageAndHandsItToTheShareSheet()
    {
        // The tweet button copies header.jpg from streaming assets to the temporary cache, then
        // hands that copy and the configured text to SocialConnector.
        AdvertiseManager share = load("Title", () => Make("Share").AddComponent<AdvertiseManager>().Wire("_twitterWord", "Nine-ball!"));
        share.clickTweetButton();
        EngineHost.Frames(2);
        string copy = Path.Combine(Application.temporaryCachePath, "header.jpg");
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "header.jpg")), File.ReadAllBytes(copy));
        Assert.Equal("Nine-ball!", SocialConnector.SocialConnector.LastText);
        Assert.Equal(copy, SocialConnector.SocialConnector.LastImagePath);
    }

    [Fact]
    public void TheSmallUIHelpersDoTheirPart()
    {
        string shot = Path.Combine(Application.persistentDataPath, "SS.png");
        // Deleted first, so its existence after one frame shows that the SS component wrote it.
        File.Delete(shot);
        Image off = null, view = null;
        Toggle toggle = null;
        ButtonExpand expand = null;
        ToggleButton button = load("Title", () =>
        {
            Make("SS").AddComponent<SS>();
            view = Make("ScrollImage").AddComponent<Image>();
            view.gameObject.AddComponent<ScrollViewBug>().Wire("_viewImage", view);
            expand = Make("ExpandButton").AddComponent<ButtonExpand>();
            expand.screenRect = new Rect(0f, 0f, 100f, 100f);
            Make("EventSystem").AddComponent<EventSystem>();
            Make("TouchDetector").AddComponent<UITouchDetector>();
            off = Make("OffImage").AddComponent<Image>();
            toggle = Make("Toggle").AddComponent<Toggle>();
            return toggle.gameObject.AddComponent<ToggleButton>().Wire("_offImage", off).Wire("_toggle", toggle);
        });
        EngineHost.Frame();
        Assert.True(File.Exists(shot));
        Assert.Equal(0, expand.vertexCount);
        // A point inside the expand button's 100 by 100 rect reports that button by name, even
        // though the button draws no vertices.
        Assert.Equal(new[] { "ExpandButton" }, UITouchDetector.Instance.getTouchUINameList(new Vector3(50f, 50f, 0f)));

        // The scroll image is turned off on the second frame and back on within six more.
        Assert.True(view.enabled);
        EngineHost.Frame();
        Assert.False(view.enabled);
        EngineHost.Frames(6);
        Assert.True(view.enabled);

        // The off image shows when the toggle is off and hides when it is on.
        toggle.isOn = false;
        button.clickToggleButton(false);
        Assert.True(off.enabled);
        toggle.isOn = true;
        button.clickToggleButton(true);
        Assert.False(off.enabled);
    }

    [Fact]
    public void FallingEffectsComeInBatchesAboveTheScreenFallAndGoBelowIt()
    {
        GameObject parent = null;
        FallEffectCreator creator = load("Title", () =>
        {
            parent = Make("Effects");
            GameObject prefab = EngineHost.NewPrefab("Petal");
            // Equal minimum and maximum speeds of 6000 give every petal one speed, and the test
            // expects the batch to be gone within 25 frames.
            prefab.AddComponent<FallEffectUpdator>().Wire("_minSpeed", 6000f).Wire("_maxSpeed", 6000f);
            return Make("Creator").AddComponent<FallEffectCreator>().Wire("_prefab", prefab).Wire("_parent", parent)
                .Wire("_effectNum", 3).Wire("_createSpaceTime", 0.5f).Wire("_scaleMin", 0.5f).Wire("_scaleMax", 2f);
        });
        EngineHost.Frame();
        // One batch of three appears on the first frame. Each petal is started, lies within ±320
        // in x, is scaled between 0.5 and 2 with x and y alike, and sits above y = 568.
        Assert.Equal(3, parent.transform.childCount);
        foreach (Transform petal in parent.transform)
        {
            Assert.True(petal.GetComponent<FallEffectUpdator>().StartAnimation);
            Assert.InRange(petal.localPosition.x, -320f, 320f);
            Assert.InRange(petal.localScale.x, 0.5f, 2f);
            Assert.Equal(petal.localScale.x, petal.localScale.y);
        }
        Assert.True(parent.transform.Cast<Transform>().All(p => p.localPosition.y > 568f));
        Assert.True(EngineHost.RunUntil(() => parent.transform.childCount == 0, 25));
        // With half a second between batches, a new batch of three follows within 15 frames.
        Assert.True(EngineHost.RunUntil(() => parent.transform.childCount == 3, 15));
        Assert.True(creator.StartEffect);
    }

    [Fact]
    public void AnimatedEffectsPlayAsTheirOwnersSay()
    {
        Animator hole = null, once = null, delayed = null;
        Image rollImage = null;
        List<Sprite> sprites = new List<Sprite> { new Sprite { name = "a" }, new Sprite { name = "b" } };
        GameObject holeObj = null, delayedObj = null;
        EffectAnimation onceEffect = null, startEffect = null;
        CanvasGroup group = null;
        GameObject result = null;
        load("Title", () =>
        {
            rollImage = Make("Roll").AddComponent<Image>();
            rollImage.gameObject.AddComponent<RollEffectUpdator>().Wire("_effectImageList", sprites).Wire("_onEnable", true).Wire("_minSpeed", 3f).Wire("_maxSpeed", 3f);
            holeObj = Make("HoleUI");
            hole = holeObj.AddComponent<Animator>();
            holeObj.AddComponent<HoleUIAnimationController>().Wire("_animator", hole).Wire("_animName", "hole");
            once = Make("Once").AddComponent<Animator>();
            onceEffect = once.gameObject.AddComponent<EffectAnimation>().Wire("_animator", once).Wire("_animeName", "pop");
            delayedObj = Make("Delayed");
            delayed = delayedObj.AddComponent<Animator>();
            delayedObj.AddComponent<EffectAnimation>().Wire("_animator", delayed).Wire("_animeName", "pop").Wire("_startSpaceTime", 0.5f);
            startEffect = Make("OnCall").AddComponent<EffectAnimation>().Wire("_animator", Make("A").AddComponent<Animator>())
                .Wire("_animeName", "shot").Wire("_enableStart", false).Wire("_destoryOK", false);
            result = Make("Result");
            result.SetActive(false);
            GameObject eyecatch = Make("ClearEyecatch");
            group = eyecatch.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            eyecatch.AddComponent<GameClearEyecatch>().Wire("_canvasGroup", group).Wire("_resultManager", result);
            return eyecatch;
        });
        // Checked straight after the load: the roll image holds one of its sprites, the hole and
        // once animations are playing, and the delayed one has not started yet.
        Assert.Contains(rollImage.sprite, sprites);
        Assert.Equal("hole", hole.playingState);
        Assert.Equal("pop", once.playingState);
        Assert.Null(delayed.playingState);
        Assert.True(onceEffect.isStartAnimation());

        EngineHost.Frames(3);
        // The expected 351 on z is 9 degrees back from 0 after three frames at speed 3.
        Assert.Equal(new Vector3(0f, 0f, 351f), rollImage.transform.eulerAngles);
        holeObj.SetActive(false);
        Assert.Null(hole.playingState);
        // Ending the once effect marks it ended, and it is destroyed by the next frame.
        onceEffect.endEffectAnimation();
        Assert.True(onceEffect.isEndAnimation());
        EngineHost.Frame();
        Assert.False(onceEffect);
        // With _enableStart and _destoryOK off, start, end, start leaves the effect alive, ended
        // and not started.
        startEffect.startEffectAnimation();
        startEffect.endEffectAnimation();
        startEffect.startEffectAnimation();
        EngineHost.Frame();
        Assert.True(startEffect && startEffect.isEndAnimation() && !startEffect.isStartAnimation());

        List<float> alphas = new List<float>();
        // The eyecatch holds full alpha for 60 to 63 frames, ends at 0 and then turns the result
        // object on; the delayed effect has started by then.
        for (int i = 0; i < 240 && !result.activeSelf; i++) { EngineHost.Frame(); alphas.Add(group.alpha); }
        Assert.Equal("pop", delayed.playingState);
        Assert.True(result.activeSelf);
        Assert.InRange(alphas.Count(a => a == 1f), 60, 63);
        Assert.Equal(0f, alphas.Last());
    }

    [Fact]
    public void TheTextHelpersFormatTimeReadLinesAndParseMessages()
    {
        // Seconds become hh:mm:ss with hours not wrapped: 3725 = 1 h 2 min 5 s, and 360009 = 100 h
        // 0 min 9 s.
        Assert.Equal("01:02:05", TextTool.changeTime(3725));
        Assert.Equal("100:00:09", TextTool.changeTime(360009));
        Assert.Equal(new[] { "first line", "second line", "third line" }, TextTool.readTextFile("Text/lines"));

        // The path loses its trailing slash, %20 decodes to a space, and a key with no value,
        // bare, is left out of args.
        UniWebViewMessage message = new UniWebViewMessage("billiards://open/stage/?name=Nine%20Ball&level=3&bare");
        Assert.Equal("billiards", message.scheme);
        Assert.Equal("open/stage", message.path);
        Assert.Equal(new Dictionary<string, string> { { "name", "Nine Ball" }, { "level", "3" } }, message.args);
        // A value may itself contain :// and slashes.
        UniWebViewMessage link = new UniWebViewMessage("billiards://share?url=https://example.com/a");
        Assert.Equal("share", link.path);
        Assert.Equal("https://example.com/a", link.args["url"]);
        // Text without a scheme leaves both scheme and args null.
        UniWebViewMessage bad = new UniWebViewMessage("no scheme here");
        Assert.Null(bad.scheme);
        Assert.Null(bad.args);
    }
}
