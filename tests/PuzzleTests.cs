/*
 * Runs the puzzle mode's components in scenes built in code and checks what they leave behind: the
 * stage select buttons, a stage's start, the end of a shot, the result step and the shot
 * simulator. loadPuzzle registers and loads a Puzzle scene whose ball creator, view area, clear
 * area and next-hand detector share one 20-entry PazzleShotSetting. It keeps handles to those
 * parts in fields that the tests then read. Each test sets the selected-stage pref before its
 * scene loads, and shown reads a number display back as a string of digits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : SceneTest
{
    /// <summary>
    /// These handles are filled only inside loadPuzzle's scene builder, which runs during
    /// EngineHost.LoadScene, so they stay null in tests that never call loadPuzzle.
    /// </summary>
    GameBallInfoManager info;
    GameObject parent, debugParent, handParent, ballParent, nextButton, stageNumber;
    List<GameObject> logos, wins;
    PazzleBallViewArea view;
    PazzleClearArea clearArea;
    AudioSource se;

    /// <summary>
    /// Adds a NumberTextCreator with ten digit sprites for each of two name prefixes, named
    /// prefix_0 to prefix_9; shown depends on the digit being the last character of each name.
    /// </summary>
    static NumberTextCreator numbers(GameObject go)
    {
        return go.AddComponent<NumberTextCreator>().Wire("_spriteList", new[] { "number_level_puzzle", "number_puzzle_score" }
            .SelectMany(n => Enumerable.Range(0, 10).Select(i => new Sprite { name = n + "_" + i })).ToList());
    }

    /// <summary>
    /// Builds a ball as the physics sees it: a Ball with its number, a Rigidbody and a
    /// SphereCollider of the game's ball radius, at a local position under the parent.
    /// </summary>
    static GameObject ball(string name, GameObject parent, int number, Vector3 at)
    {
        GameObject go = Make(name, parent);
        go.transform.localPosition = at;
        go.AddComponent<Ball>().BallNumber = number;
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>().radius = ConstData.BALL_RADIUS;
        return go;
    }

    // A stage set: its balls and the cue ball's start marker.
    static GameObject stageSet(int balls)
    {
        // Balls numbered 1 to n sit along x at z = 3, and StartPosition is added last, so a set
        // has n + 1 children; the stage-start test counts them this way and checks that
        // StartPosition stays out of the ball list.
        GameObject set = EngineHost.NewPrefab("Stage");
        for (int i = 1; i <= balls; i++) ball("Ball" + i, set, i, new Vector3(i, 0f, 3f));
        Make("StartPosition", set);
        return set;
    }

    /// <summary>
    /// Builds and loads the Puzzle scene for a stage, then runs one frame; a positive debugBalls
    /// puts an extra stage set of that many balls under DebugBalls.
    /// </summary>
    void loadPuzzle(int stage, int debugBalls = 0)
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE, stage);
        EngineHost.RegisterScene("Puzzle", () =>
        {
            List<GameSingleState> states = new List<GameSingleState>();
            // GameState is wired with the states list while it is still empty; the screens loop
            // below is what adds to it.
            scene = new GameScene { state = Make("GameState").AddComponent<GameState>().Wire("_stateList", states) };
            GameObject observer = Make("MoveObserver"), next = Make("NextHand");
            observer.AddComponent<GameBallMoveObserver>();
            GameObject soundObj = Make("Sound");
            se = soundObj.AddComponent<AudioSource>();
            soundObj.AddComponent<SoundManager>().Wire("_managerSE", soundObj.AddComponent<SEManager>().Wire("_audioSource", se)
                .Wire("_clipList", new List<AudioClip> { new AudioClip { name = "sound_result_success" }, new AudioClip { name = "sound_result_faild" } }));
            numbers(Make("Numbers"));
            PazzleShotSetting settings = ScriptableObject.CreateInstance<PazzleShotSetting>();
            // Entry i, counting from 1, gets i % 3 + 1 shots and a set of i % 4 + 2 balls, and the
            // test data matches entry i to stage i. Stage 7 gives 7 % 3 + 1 = 2 shots and 7 % 4 +
            // 2 = 5 balls, stage 4 gives 2 and 2, and stage 5 gives 3 and 3.
            settings._settings = Enumerable.Range(1, 20).Select(i => new PazzleShotSetting.ChallengeSetting { _shotLimit = i % 3 + 1, _objectSet = stageSet(i % 4 + 2) }).ToArray();

            GameObject manager = Make("BallManager");
            // The cue ball is ball number 0 under BallManager, and the manager's ball list starts
            // with it alone; the stage-start test expects the list to hold numbers 0 to n once the
            // stage is up.
            GameObject cue = ball("CueBall", manager, 0, new Vector3(0f, 0f, -4f));
            cue.AddComponent<CueBall>();
            cue.AddComponent<Renderer>();
            GameObject pivot = Make("CuePivot", manager);
            Make("Cue", pivot).AddComponent<GameCueStick>();
            info = manager.AddComponent<GameBallInfoManager>().Wire("_cuePivot", pivot).Wire("_cueBall", cue)
                .Wire("_ballList", new List<Ball> { cue.GetComponent<Ball>() });
            parent = Make("StageParent");
            debugParent = Make("DebugBalls");
            // The stage-start test expects DebugBalls to be inactive exactly when it holds balls.
            if (debugBalls > 0) stageSet(debugBalls).transform.SetParent(debugParent.transform);
            PuzzleDebugBall debug = debugParent.AddComponent<PuzzleDebugBall>();
            Make("Creator").AddComponent<PazzleBallCreator>().Wire("_pazzleDatas", settings).Wire("_parent", parent)
                .Wire("_cueParent", manager).Wire("_debugParent", debugParent);
            handParent = Make("Hands");
            ballParent = Make("BallsLeft");
            view = Make("ViewArea").AddComponent<PazzleBallViewArea>().Wire("_pazzleDatas", settings).Wire("_handParent", handParent)
                .Wire("_ballParent", ballParent).Wire("_debugBallParent", debug);
            stageNumber = Make("StageNumber");
            stageNumber.AddComponent<PuzzleStageNumber>().Wire("_debugBallParent", debug);
            clearArea = Make("ClearArea").AddComponent<PazzleClearArea>().Wire("_viewArea", view);
            nextButton = Make("NextButton");
            // Index 0 is the clear logo and index 1 the fail logo; the shot test reads them by
            // index, and all of them start hidden.
            logos = new List<GameObject> { Make("ClearLogo"), Make("FailLogo") };
            wins = new List<GameObject> { Make("Confetti") };
            foreach (GameObject o in logos.Concat(wins)) o.SetActive(false);
            next.AddComponent<PazzleNextHandDetector>().Wire("_viewArea", view).Wire("_nextButton", nextButton).Wire("_logoList", logos).Wire("_winList", wins);

            // SHOT lists the next-hand detector for disabling, MOVE_BALL lists the move observer
            // as visible, and TURN_CHANGE lists the next-hand detector as visible.
            foreach (var screen in new[] { (GameState.STATE.SHOT, next), (GameState.STATE.MOVE_BALL, observer), (GameState.STATE.TURN_CHANGE, next) })
            {
                GameObject go = Make("Screen_" + screen.Item1);
                states.Add(go.AddComponent<GameSingleState>().Wire("_state", screen.Item1));
                bool show = screen.Item1 != GameState.STATE.SHOT;
                go.AddComponent<VisibleObject>().Wire("_visibleList", show ? new List<GameObject> { screen.Item2 } : new List<GameObject>())
                    .Wire("_disableList", show ? new List<GameObject>() : new List<GameObject> { screen.Item2 });
            }
            // Both start inactive; the only screens that list them as visible are MOVE_BALL and
            // TURN_CHANGE.
            observer.SetActive(false);
            next.SetActive(false);
        });
        EngineHost.LoadScene("Puzzle");
        EngineHost.Frame();
    }

    /// <summary>
    /// Takes the last child of a number parent as the digit container and joins the last character
    /// of each child image's sprite name, so images number_puzzle_score_1 and number_puzzle_score_2
    /// read as "12".
    /// </summary>
    static string shown(GameObject numberParent)
    {
        Transform text = numberParent.transform.GetChild(numberParent.transform.childCount - 1);
        return string.Concat(text.Cast<Transform>().Select(c => c.GetComponent<Image>().sprite.name.Last()));
    }

    /// <summary>
    /// Opens stages up to 3 and asks for 12 buttons. They must carry StageNum 1 to 12 and be
    /// interactable only up to stage 3 unless _allOpen is set, and the twelfth must show "12".
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StageButtonsAreNumberedFromOneAndLockedPastTheOpenStage(bool allOpen)
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE, 3);
        GameObject buttons = null;
        EngineHost.RegisterScene("Select", () =>
        {
            numbers(Make("Numbers"));
            GameObject prefab = EngineHost.NewPrefab("StageButton");
            prefab.AddComponent<Button>();
            prefab.AddComponent<PazzleSelectButton>();
            buttons = Make("Buttons");
            Make("Creator").AddComponent<PazzleSelectButtonCreator>().Wire("_prefab", prefab).Wire("_parent", buttons)
                .Wire("_createNum", 12).Wire("_allOpen", allOpen);
        });
        EngineHost.LoadScene("Select");
        EngineHost.Frames(2);

        List<Transform> made = buttons.transform.Cast<Transform>().ToList();
        Assert.Equal(Enumerable.Range(1, 12), made.Select(b => b.GetComponent<PazzleSelectButton>().StageNum));
        Assert.Equal(Enumerable.Range(1, 12).Select(n => allOpen || n <= 3), made.Select(b => b.GetComponent<Button>().interactable));
        Assert.Equal("12", shown(made[11].gameObject));
        // clickStageButton is called directly, so stage 4 is chosen even in the case where its
        // button is not interactable.
        made[3].GetComponent<PazzleSelectButton>().clickStageButton();
        Assert.Equal(4, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE));
    }

    /// <summary>
    /// Stage 7 has 2 shots and 5 balls from its setting entry. Stage 12 with three debug balls
    /// shows 1 shot from 12 % 3 + 1, but 3 balls from the debug set rather than the entry's 12 % 4
    /// + 2 = 2, and its number display is expected to read 99.
    /// </summary>
    [Theory]
    [InlineData(7, 0, "2", "5", "7")]
    [InlineData(12, 3, "1", "3", "99")]
    public void AStageStartsWithItsBallsItsShotsAndItsNumber(int stage, int debugBalls, string shots, string balls, string number)
    {
        loadPuzzle(stage, debugBalls);
        Assert.Equal(GameState.STATE.SHOT, scene.state.getState());
        GameObject set = parent.transform.GetChild(0).gameObject;
        Assert.Equal(int.Parse(balls) + 1, set.transform.childCount);
        Assert.Equal(Enumerable.Range(0, int.Parse(balls) + 1), info.BallList.Select(b => b.BallNumber).OrderBy(n => n));
        Assert.DoesNotContain(info.BallList, b => b.name == "StartPosition");
        Assert.Equal(debugBalls == 0, debugParent.activeSelf);
        Assert.Equal(shots, shown(handParent));
        Assert.Equal(balls, shown(ballParent));
        Assert.Equal(number, shown(stageNumber));
    }

    /// <summary>
    /// Stage 5 starts with 3 shots and 3 balls, stage 4 with 2 and 2, and stage 20 is the last
    /// setting entry. The clear play sends every numbered ball into the clear area; the other plays
    /// send only the first, so balls remain.
    /// </summary>
    [Theory]
    [InlineData(5, "clear", true, false, "sound_result_success")]
    [InlineData(20, "clear", true, false, "sound_result_success")]
    [InlineData(5, "out of shots", false, true, "sound_result_faild")]
    [InlineData(5, "cue ball lost", false, true, "sound_result_faild")]
    [InlineData(4, "balls left", false, false, null)]
    public void EachShotsEndSpendsAShotAndDecidesTheStage(int stage, string play, bool cleared, bool failed, string sound)
    {
        loadPuzzle(stage);
        info.CuePivot.transform.GetChild(0).GetComponent<GameCueStick>().shot();
        Assert.Equal(GameState.STATE.MOVE_BALL, scene.state.getState());
        List<Ball> balls = info.BallList.Where(b => b.BallNumber > 0).ToList();
        foreach (Ball b in play == "clear" ? balls : balls.Take(1)) EngineHost.Trigger("OnTriggerEnter", clearArea.gameObject, b.gameObject);
        if (play == "cue ball lost") EngineHost.Trigger("OnTriggerEnter", clearArea.gameObject, info.CueBall);
        // Passes 1 - HandCount, for example -2 when 3 shots remain, to bring the count to one
        // before the shot is judged.
        if (play == "out of shots") view.addHand(-view.HandCount + 1);
        EngineHost.Frame();
        // The Where skips balls already destroyed, which Unity's object truth test reports as
        // false; sleeping every rigidbody is how the test ends the balls' motion.
        foreach (Ball b in info.BallList.Where(b => b)) b.GetComponent<Rigidbody>().Sleep();
        EngineHost.Frames(2);

        Assert.Equal(play == "clear" ? 0 : balls.Count - 1, view.BallCount);
        Assert.Equal(cleared, logos[0].activeSelf);
        Assert.Equal(cleared, wins[0].activeSelf);
        Assert.Equal(failed, logos[1].activeSelf);
        // The next button is expected to be hidden on a fail, and on stage 20 even when cleared;
        // stage 20 is the last of the 20 setting entries.
        Assert.Equal(failed || stage == 20, !nextButton.activeSelf);
        Assert.Equal(cleared || failed ? GameState.STATE.CLEAR : GameState.STATE.SHOT, scene.state.getState());
        // Expects exactly one play of the expected clip; when no clip is expected, the count is of
        // clips named null and must be zero.
        Assert.Equal(sound == null ? 0 : 1, se.oneShots.Count(c => c.name == sound));
        NoErrors();
    }

    /// <summary>
    /// Stage 3 with stages open to 2 opens stage 4, and with stages open to 7 the count stays 7.
    /// Stage 20 with 20 open leaves both the open count and the next stage at 20.
    /// </summary>
    [Theory]
    [InlineData(3, 2, 4, 4)]
    [InlineData(3, 7, 7, 4)]
    [InlineData(20, 20, 20, 20)]
    public void AfterAStageTheNextOneOpensAndTheNextButtonMovesOn(int stage, int openBefore, int openAfter, int nextStage)
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE, stage);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE, openBefore);
        EngineHost.RegisterScene("Result", () => Make("Result").AddComponent<PuzzleResultUpdateData>());
        EngineHost.LoadScene("Result");
        EngineHost.Frame();
        Assert.Equal(openAfter, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_MAX_OPEN_STAGE));
        new GameObject("Next").AddComponent<PazzleResultButton>().clickNextButton();
        Assert.Equal(nextStage, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_SELECT_STAGE));
    }

    /// <summary>
    /// Builds a simulator with a cue ball, one target ball, a wall at z = 20 and a roll of 30.
    /// After two frames the pivot must sit on the cue ball turned 30 degrees. The guide line's
    /// second point must be at y = -(8 - ball radius), and the hit line must be visible.
    /// </summary>
    [Fact]
    public void TheShotSimulatorAimsShootsAndDrawsItsGuide()
    {
        GameObject cue = null, pivot = null, moved = null, target = null, hitView = null, clear = null;
        QuestionSimulateShotButton shotButton = null;
        QuestionSimulateNextHandButton nextHand = null;
        Slider slider = null;
        GamePowerSlider power = null;
        Animator cueAnimation = null;
        LineRenderer line = null;
        EngineHost.RegisterScene("Simulator", () =>
        {
            scene = new GameScene { state = Make("GameState").AddComponent<GameState>().Wire("_stateList", new List<GameSingleState>()) };
            GameObject manager = Make("SimulateManager");
            cue = ball("CueBall", manager, 0, new Vector3(0f, 0f, -4f));
            cue.AddComponent<SimulateCueBall>();
            target = ball("Ball1", manager, 1, new Vector3(4f, 0f, 2.928f));
            moved = Make("MovedBalls");
            pivot = Make("CuePivot", manager);
            pivot.AddComponent<QuestionSimulateCuePivot>().Wire("_parent", manager);
            manager.AddComponent<QuesitionSimulateBallInfoManager>().Wire("_cuePivot", pivot).Wire("_cueBall", cue);
            Make("ShotData").AddComponent<QuestionSimulateShotData>().Wire("_shotRoll", 30f);
            hitView = Make("BallLine");
            LineRenderer ballLine = hitView.AddComponent<LineRenderer>();
            line = Make("GuideLine", pivot).AddComponent<LineRenderer>();
            line.gameObject.AddComponent<QuestionSimulateLineRenderer>().Wire("_lineRenderer", line)
                .Wire("_ballLineRenderer", hitView.AddComponent<GameBallLineRenderer>().Wire("_lineRenderer", ballLine));
            GameObject stick = Make("Cue", pivot);
            stick.AddComponent<QuestionSimulateCueStick>();
            cueAnimation = stick.AddComponent<Animator>();
            EffectAnimation effect = stick.AddComponent<EffectAnimation>().Wire("_animator", cueAnimation).Wire("_animeName", "shot")
                .Wire("_enableStart", false).Wire("_destoryOK", false);
            slider = Make("Slider").AddComponent<Slider>();
            power = slider.gameObject.AddComponent<GamePowerSlider>().Wire("_slider", slider).Wire("_cueStick", stick).Wire("_cueImage", Make("CueImage"));
            shotButton = Make("ShotButton").AddComponent<QuestionSimulateShotButton>().Wire("_cueStick", effect).Wire("_parent", moved);
            nextHand = Make("NextHand").AddComponent<QuestionSimulateNextHandButton>().Wire("_cuePivot", pivot).Wire("_parent", manager);
            clear = Make("ClearArea");
            clear.AddComponent<QuestionSimulationClearArea>();
            GameObject wall = Make("Wall");
            wall.transform.position = new Vector3(0f, 0f, 20f);
            wall.AddComponent<BoxCollider>().size = new Vector3(60f, 1f, 1f);
        });
        EngineHost.LoadScene("Simulator");
        EngineHost.Frames(2);
        Assert.Equal(30f, pivot.transform.localEulerAngles.y, 3);
        Assert.Equal(cue.transform.position, pivot.transform.position);
        Assert.Equal(8f - ConstData.BALL_RADIUS, -line.GetPosition(1).y, 3);
        Assert.True(hitView.activeSelf);

        // The shot button moves the cue ball under MovedBalls and starts the cue's shot animation;
        // the power slider at 0.5 then shoots.
        shotButton.clickShotButton();
        Assert.Same(moved.transform, cue.transform.parent);
        Assert.Equal("shot", cueAnimation.playingState);
        slider.value = 0.5f;
        power.shotSimulatePowerSlider();
        EngineHost.Frames(8);
        Assert.Equal(GameState.STATE.MOVE_BALL, scene.state.getState());
        // This is a 30 degree heading, x = sin 30° = 0.5 and z = cos 30° ≈ 0.866, scaled by 5.5 at
        // slider value 0.5.
        Assert.Equal(new Vector3(Mathf.Sin(Mathf.PI / 6f), 0f, Mathf.Cos(Mathf.PI / 6f)) * 5.5f, cue.GetComponent<Rigidbody>().velocity);

        // With the target moved 30 further along z, the hit line's object is expected to be hidden
        // after one frame.
        target.transform.position += new Vector3(0f, 0f, 30f);
        EngineHost.Frame();
        Assert.False(hitView.activeSelf);
        cue.transform.position = new Vector3(1f, 0f, 1f);
        nextHand.clickNextHandButton();
        Assert.Equal(cue.transform.position, pivot.transform.position);
        // A ball entering the clear area is gone after one frame; Assert.False uses Unity's
        // destroyed-object check.
        EngineHost.Trigger("OnTriggerEnter", clear, target);
        EngineHost.Frame();
        Assert.False(target);
    }
}
