using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AimingTests : SceneTest
{
    GameRollArea roll;
    GameFreeBallArea freeArea;
    GameObject hint, cueMark, hitView;
    Image firstView;
    Button cameraButton;
    LineRenderer line, ballLine;

    /// <summary>
    /// Makes a named child of parent holding an Image with the given screen rectangle; the
    /// touch-detector assertions in the first test depend on these rectangles.
    /// </summary>
    static Image image(string name, GameObject parent, Rect rect)
    {
        Image i = Make(name, parent).AddComponent<Image>();
        i.screenRect = rect;
        return i;
    }

    // The aiming screen: the drag areas, the free ball placement, the guide line and the cushions.
    void loadAiming()
    {
        LoadGame(0, 0, s =>
        {
            GameObject canvas = Make("AimCanvas");
            GameObject rollObj = image("RollArea", canvas, new Rect(0f, 0f, 640f, 1136f)).gameObject;
            hint = Make("CameraMoveDescript", canvas);
            image("CueCameraRollArea", canvas, new Rect(0f, 0f, 640f, 60f)).gameObject.AddComponent<GameCueCameraRollArea>()
                .Wire("_cuePivot", s.cuePivot).Wire("_cameraMoveDescript", hint);
            GameObject freeObj = Make("FreeBallArea", canvas);
            // The break area spans y 60 to 420 on screen, just above the camera strip.
            image("FreeBreakBallArea", freeObj, new Rect(0f, 60f, 640f, 360f));
            cameraButton = Make("CameraButton", canvas).AddComponent<Button>();
            freeArea = freeObj.AddComponent<GameFreeBallArea>().Wire("_mainCamera", s.mainCamera).Wire("_changeTurn", s.turnChange)
                .Wire("_slider", s.slider).Wire("_cameraButton", cameraButton);
            // The free area starts hidden; the placement test expects a press on the cue ball to
            // show it and hide the roll area.
            freeObj.SetActive(false);
            // The roll area and the free area refer to each other, so the free area is created
            // first and is handed the roll area only after that exists.
            roll = rollObj.AddComponent<GameRollArea>().Wire("_cuePivot", s.cuePivot).Wire("_mainCamera", s.mainCamera).Wire("_freeArea", freeArea);
            freeArea.Wire("_rollArea", roll);
            firstView = image("FreeBallFirstView", canvas, new Rect());
            // The hint image starts fully transparent, which is the first alpha the blink test
            // records.
            firstView.color = new Color(1f, 1f, 1f, 0f);
            firstView.gameObject.AddComponent<GameFreeBallFirstView>().Wire("_freeViewImage", firstView);
            cueMark = Make("CueMoveImage", canvas);
            GameObject viewer = Make("FreeCueBallViewer", canvas);
            // This (5, 7, 0) offset is added back to the cue mark's local position when the blink
            // test checks where the mark sits on screen.
            viewer.transform.localPosition = new Vector3(5f, 7f, 0f);
            viewer.AddComponent<GameFreeCueBallViewer>().Wire("_turnChange", s.turnChange).Wire("_mainCamera", s.mainCamera).Wire("_cueMoveImage", cueMark);

            hitView = Make("HitViewBall", s.ballInfo.gameObject);
            ballLine = Make("HitViewBallRadianLine", hitView).AddComponent<LineRenderer>();
            // The ghost ball's line has three points; the guide-line test reads points 0 and 2,
            // which stay at zero when nothing is drawn for them.
            ballLine.positionCount = 3;
            ballLine.gameObject.AddComponent<GameBallLineRenderer>().Wire("_lineRenderer", ballLine);
            line = Make("GuideLine", s.cuePivot).AddComponent<LineRenderer>();
            line.gameObject.AddComponent<GameLineRenderer>().Wire("_lineRenderer", line).Wire("_turnChange", s.turnChange)
                .Wire("_hitViewBall", hitView).Wire("_cuePivot", s.cuePivot);
            // A cushion 10 wide and 1 deep, centred 10 units toward -z, on the Bumper layer and
            // carrying GameBumper; the guide-line test expects the ghost ball one radius short of
            // its near face at z = -10 + 0.5 = -9.5 when aiming at 180 degrees.
            GameObject bumper = Make("Bumper", s.ballInfo.gameObject);
            bumper.transform.localPosition = new Vector3(0f, 0f, -10f);
            bumper.layer = LayerMask.NameToLayer("Bumper");
            bumper.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 1f);
            bumper.AddComponent<GameBumper>();
            // A long wall 8 units toward +x with no GameBumper and left on its starting layer;
            // aiming at 90 degrees hits it, and the test expects a white line and no rebound
            // points.
            GameObject wall = Make("Wall", s.ballInfo.gameObject);
            wall.transform.localPosition = new Vector3(8f, 0f, 0f);
            wall.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 30f);
        });
        // After reaching SHOT, one more frame runs so the aiming components have been updated once
        // before a test reads them.
        RunTo(GameState.STATE.SHOT);
        EngineHost.Frame();
    }

    /// <summary>
    /// Projects with the stub camera; the Vector3 result narrows to x and y, dropping depth.
    /// </summary>
    Vector2 onScreen(Vector3 world) { return scene.mainCamera.WorldToScreenPoint(world); }
    /// <summary>
    /// Local Euler angles run from 0 to 360, so a yaw near zero can read just under 360, hence the
    /// two-sided checks below.
    /// </summary>
    float yaw { get { return scene.cuePivot.transform.localEulerAngles.y; } }

    [Fact]
    public void DraggingOnTheRollAreaTurnsTheCueTowardThePointer()
    {
        loadAiming();
        // Drag targets are built from this point 0.35 below the cue ball's centre.
        Vector3 cue = scene.cueBall.transform.position + new Vector3(0f, -0.35f, 0f);
        // At (100, 30) the pointer is inside both the camera strip and the full-screen roll area,
        // so both names come back, strip first; at y 300 only the roll area is under it, so the
        // Camera lookup fails while the list holding Roll matches.
        Assert.Equal(new[] { "CueCameraRollArea", "RollArea" }, UITouchDetector.Instance.getTouchUINameList(new Vector3(100f, 30f, 0f)));
        Assert.True(UITouchDetector.Instance.isTouchUI(new Vector3(100f, 30f, 0f), "Camera"));
        Assert.False(UITouchDetector.Instance.isTouchUI(new Vector3(100f, 300f, 0f), "Camera", true));
        Assert.True(UITouchDetector.Instance.isTouchUI(new Vector3(100f, 300f, 0f), new List<string> { "Floor", "Roll" }));

        // Pressing 3 units along +x from the cue turns it to yaw 90, facing +x; moving to 5 units
        // along +z brings it back to yaw 0.
        EngineHost.PressMouse(onScreen(cue + new Vector3(3f, 0f, 0f)));
        EngineHost.Frame();
        Assert.True(MouseDrag.Instance.isMouseDrag());
        Assert.Equal(90f, yaw, 0);
        EngineHost.MoveMouse(onScreen(cue + new Vector3(0f, 0f, 5f)));
        EngineHost.Frame();
        Assert.True(yaw < 1f || yaw > 359f);
        EngineHost.ReleaseMouse();
        EngineHost.Frame();
        Assert.False(MouseDrag.Instance.isMouseDrag());

        // With the fade marked as running, a press 3 units along -x, which would give yaw 270,
        // leaves the yaw near 0.
        scene.fade.Wire("_isFading", true);
        EngineHost.PressMouse(onScreen(cue + new Vector3(-3f, 0f, 0f)));
        EngineHost.Frame();
        Assert.True(yaw < 1f || yaw > 359f);
    }

    [Fact]
    public void DraggingOnTheCameraAreaTurnsTheCueALittleEachFrameByTheScreensHalf()
    {
        loadAiming();
        float start = yaw;
        // (500, 30) is in the camera strip and right of the 320-pixel centre: ten frames add 0.3
        // degrees, 0.03 per frame.
        EngineHost.PressMouse(new Vector2(500f, 30f));
        EngineHost.Frames(10);
        Assert.Equal(start + 0.3f, yaw, 3);
        Assert.False(hint.activeSelf);
        // (100, 600) is left of centre and outside the strip, yet it still turns the cue, now back
        // by 0.03 per frame: five frames leave start + 0.3 - 0.15 = start + 0.15.
        EngineHost.MoveMouse(new Vector2(100f, 600f));
        EngineHost.Frames(5);
        Assert.Equal(start + 0.15f, yaw, 3);
    }

    [Fact]
    public void ThePivotFollowsTheCueBallWhileAimingAndCueSetterPlacesTheCueBall()
    {
        GameObject marker = null;
        LoadGame(0, 0, s =>
        {
            marker = Make("StartPosition");
            marker.transform.position = new Vector3(1f, 0f, -6f);
            Make("CueSetter").AddComponent<CueSetter>().Wire("_startPosition", marker.transform);
        });
        RunTo(GameState.STATE.SHOT);
        EngineHost.Frame();
        // A Unity object tests false once destroyed, so this checks that the marker is gone after
        // the cue ball took its position (1, 0, -6).
        Assert.False(marker);
        Assert.Equal(new Vector3(1f, 0f, -6f), scene.cueBall.transform.position);
        Assert.Equal(scene.cueBall.transform.position, scene.cuePivot.transform.position);

        // In MOVE_BALL the pivot stops following: the ball moves to (2, 0, 1) and the pivot stays
        // at (1, 0, -6).
        scene.state.changeState(GameState.STATE.MOVE_BALL);
        scene.cueBall.transform.position = new Vector3(2f, 0f, 1f);
        EngineHost.Frame();
        Assert.Equal(new Vector3(1f, 0f, -6f), scene.cuePivot.transform.position);
    }

    [Fact]
    public void TheCueBallIsPlacedByDragInsideTheBreakAreaAndThePlacementEndsWhenItIsClear()
    {
        loadAiming();
        Vector3 cue = scene.cueBall.transform.position;
        Assert.True(cueMark.activeSelf);
        // A press on the cue ball opens placement: the free area shows, the roll area hides, and
        // the ball becomes a trigger without gravity.
        EngineHost.PressMouse(onScreen(cue));
        EngineHost.Frame();
        Assert.True(freeArea.gameObject.activeSelf);
        Assert.False(roll.gameObject.activeSelf);
        Assert.True(scene.cueBall.GetComponent<Collider>().isTrigger);
        Assert.False(scene.cueBall.GetComponent<Rigidbody>().useGravity);

        // Dragging to x 2, z -5 moves the ball there; a later drag to z 3 leaves z at -5, so that
        // point is outside where the ball may go.
        EngineHost.MoveMouse(onScreen(new Vector3(2f, -0.35f, -5f)));
        EngineHost.Frame();
        Assert.Equal(2f, scene.cueBall.transform.position.x, 2);
        Assert.Equal(-5f, scene.cueBall.transform.position.z, 2);
        EngineHost.MoveMouse(onScreen(new Vector3(2f, -0.35f, 3f)));
        EngineHost.Frame();
        Assert.Equal(-5f, scene.cueBall.transform.position.z, 2);

        // Overlapping balls 1 and 2 tints the cue ball red, and after release the area stays open
        // with the slider and camera button disabled.
        EngineHost.Trigger("OnTriggerEnter", scene.cueBall, scene.Ball(1).gameObject);
        EngineHost.Trigger("OnTriggerEnter", scene.cueBall, scene.Ball(2).gameObject);
        Assert.Equal(Color.red, scene.cueBall.GetComponent<Renderer>().material.color);
        EngineHost.ReleaseMouse();
        EngineHost.Frames(30);
        Assert.True(freeArea.gameObject.activeSelf);
        Assert.False(scene.slider.interactable || cameraButton.interactable);

        // Off one ball and out of the floor's trigger, still on the other.
        EngineHost.Trigger("OnTriggerExit", scene.cueBall, scene.Ball(2).gameObject);
        scene.cueBall.SendMessage("OnTriggerExit", GameObject.Find("Floor").GetComponent<Collider>());
        EngineHost.Frames(30);
        Assert.Equal(Color.red, scene.cueBall.GetComponent<Renderer>().material.color);
        Assert.True(freeArea.gameObject.activeSelf);
        // Leaving ball 1 as well re-enables the slider and camera button within ten frames, but
        // the area stays open until a pointer release closes it.
        EngineHost.Trigger("OnTriggerExit", scene.cueBall, scene.Ball(1).gameObject);
        EngineHost.Frames(10);
        Assert.True(freeArea.gameObject.activeSelf);
        Assert.True(scene.slider.interactable && cameraButton.interactable);

        // A short drag where no UI lies starts the 0.2 s again.
        EngineHost.PressMouse(onScreen(new Vector3(2f, -0.35f, 3f)));
        Assert.Empty(UITouchDetector.Instance.getTouchUINameList(Input.mousePosition));
        // Pressed for two frames, then released: the area is still open ten frames after the
        // release and closed by fifteen, and the ball is solid again, with gravity, and white.
        EngineHost.Frames(2);
        EngineHost.ReleaseMouse();
        EngineHost.Frames(10);
        Assert.True(freeArea.gameObject.activeSelf);
        EngineHost.Frames(5);
        Assert.False(freeArea.gameObject.activeSelf);
        Assert.True(roll.gameObject.activeSelf);
        Assert.False(scene.cueBall.GetComponent<Collider>().isTrigger);
        Assert.True(scene.cueBall.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(Color.white, scene.cueBall.GetComponent<Renderer>().material.color);
        NoErrors();
    }

    [Fact]
    public void TheFreeBallHintsBlinkAndFollowTheCueBallOnlyWhenItIsFree()
    {
        loadAiming();
        List<float> alphas = new List<float>();
        // Keeps the first alpha and each change: the hint goes 0, 1, 0, 1, 0, then settles at 0.3
        // within the 200 frames.
        for (int i = 0; i < 200; i++) { EngineHost.Frame(); alphas.Add(firstView.color.a); }
        Assert.Equal(new[] { 0f, 1f, 0f, 1f, 0f, 0.3f }, alphas.Where((a, i) => i == 0 || a != alphas[i - 1]));

        // The cue ball's screen position must equal the screen centre (320, 568, half of 640 x
        // 1136) plus the mark's position, offset by the viewer's (5, 7), times the display scale.
        float scale = Display.Instance.getDisplayScale();
        Vector3 mark = cueMark.transform.localPosition + new Vector3(5f, 7f, 0f);
        Vector2 cue = onScreen(scene.cueBall.transform.position);
        Assert.Equal(cue.x, 320f + mark.x * scale, 2);
        Assert.Equal(cue.y, 568f + mark.y * scale, 2);

        // A shot that hits ball 1 and sends four balls to cushions leaves the mark hidden; a shot
        // that hits nothing brings it back.
        Shoot();
        Hit(scene.Ball(1));
        foreach (int n in new[] { 1, 2, 3, 4 }) Cushion(scene.Ball(n));
        StopAll();
        Assert.False(cueMark.activeSelf);
        Shoot();
        StopAll();
        Assert.True(cueMark.activeSelf);
    }

    [Fact]
    public void ACueBallLeftOnABallPushesItselfOff()
    {
        LoadGame();
        RunTo(GameState.STATE.SHOT);
        // Left on the 9, mostly along the table's length: it moves 0.01 straight away from the 9, at its height.
        Vector3 offset = new Vector3(0.1f, 0f, -0.5f);
        scene.cueBall.transform.position = scene.Ball(9).transform.position + offset;
        Vector3 before = scene.cueBall.transform.position;
        // One OnCollisionStay with offset (0.1, 0, -0.5) moves the ball by 0.02 times the offset:
        // 0.002 along x, -0.01 along z and 0 along y.
        EngineHost.Collide("OnCollisionStay", scene.cueBall, scene.Ball(9).gameObject);
        Vector3 moved = scene.cueBall.transform.position - before;
        Assert.Equal(0f, moved.y, 4);
        Assert.Equal(0.02f * offset.x, moved.x, 4);
        Assert.Equal(0.02f * offset.z, moved.z, 4);
    }

    [Fact]
    public void TheGuideLineReachesTheFirstHitAndItsColourAndReboundShowWhatWasHit()
    {
        loadAiming();
        Vector3 cue = scene.cueBall.transform.position, one = scene.Ball(1).transform.position;
        // At yaw 2 the aim meets ball 1: the ghost sits two radii from its centre, the guide
        // line's second point lies the cue-to-ghost distance along local -y, the line is blue, and
        // both rebound end points are set.
        scene.cuePivot.transform.localEulerAngles = new Vector3(0f, 2f, 0f);
        EngineHost.Frame();
        Vector3 ghost = hitView.transform.position;
        Assert.Equal(2f * ConstData.BALL_RADIUS, Vector3.Distance(ghost, one), 3);
        Assert.Equal(Vector3.Distance(cue, ghost), -line.GetPosition(1).y, 3);
        Assert.Equal(Color.blue, line.material.color);
        Assert.NotEqual(Vector3.zero, ballLine.GetPosition(0));
        Assert.NotEqual(Vector3.zero, ballLine.GetPosition(2));

        // At 180 the aim meets the bumper: white line, ghost one radius off its face, and only
        // rebound point 0 set.
        scene.cuePivot.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        EngineHost.Frame();
        Assert.Equal(Color.white, line.material.color);
        Assert.Equal(-9.5f + ConstData.BALL_RADIUS, hitView.transform.position.z, 3);
        Assert.NotEqual(Vector3.zero, ballLine.GetPosition(0));
        Assert.Equal(Vector3.zero, ballLine.GetPosition(2));

        // At 90 the aim meets the wall, which sets no rebound point at all.
        scene.cuePivot.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        EngineHost.Frame();
        Assert.Equal(Color.white, line.material.color);
        Assert.Equal(new[] { Vector3.zero, Vector3.zero, Vector3.zero }, new[] { 0, 1, 2 }.Select(ballLine.GetPosition));

        Shoot();
        Hit(scene.Ball(1));
        foreach (int n in new[] { 1, 2, 3, 4 }) Cushion(scene.Ball(n));
        StopAll();
        RunTo(GameState.STATE.SHOT);
        // With ball 2 put 3 units toward +x and ball 1 toward -x, the line is red; turning the cue
        // to 270, toward -x and ball 1, makes it blue.
        scene.Ball(2).transform.position = cue + new Vector3(3f, 0f, 0f);
        scene.Ball(1).transform.position = cue + new Vector3(-3f, 0f, 0f);
        EngineHost.Frame();
        Assert.Equal(Color.red, line.material.color);
        scene.cuePivot.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
        EngineHost.Frame();
        Assert.Equal(Color.blue, line.material.color);
    }

    [Fact]
    public void NumberLabelsShowForBallsOnTheTableAndTheirToggleShowsOrHidesThem()
    {
        List<Image> labels = null;
        GameObject area = null;
        Toggle toggle = null;
        GameNumberLabelViewButton button = null;
        LoadGame(0, 0, s =>
        {
            area = Make("NumberArea");
            labels = Enumerable.Range(1, 9).Select(n => Make("Label" + n, area).AddComponent<Image>()).ToList();
            area.AddComponent<GameBallNumberViewArea>().Wire("_numberLabelList", labels).Wire("_mainCamera", s.mainCamera);
            toggle = Make("LabelToggle").AddComponent<Toggle>();
            button = toggle.gameObject.AddComponent<GameNumberLabelViewButton>().Wire("_toggle", toggle).Wire("_labelManager", area);
        });
        RunTo(GameState.STATE.SHOT);
        EngineHost.Frame();
        Assert.True(labels.All(l => l.gameObject.activeSelf));
        // Ball 3 entering a pocket's trigger hides label index 2, as the labels are ordered by
        // ball number from 1.
        EngineHost.Trigger("OnTriggerEnter", scene.pockets[0].gameObject, scene.Ball(3).gameObject);
        EngineHost.Frame();
        Assert.False(labels[2].gameObject.activeSelf);

        Vector3 label = labels[0].transform.localPosition;
        // With the main camera inactive, moving ball 1 leaves its label where it was.
        scene.mainCamera.gameObject.SetActive(false);
        scene.Ball(1).transform.position += new Vector3(1f, 0f, 1f);
        EngineHost.Frame();
        Assert.Equal(label, labels[0].transform.localPosition);

        // Both the toggle's value and the click argument are set, and the area's active state
        // follows them.
        toggle.isOn = false;
        button.clickNumberLabelViewButton(false);
        Assert.False(area.activeSelf);
        toggle.isOn = true;
        button.clickNumberLabelViewButton(true);
        Assert.True(area.activeSelf);
    }

    [Fact]
    public void TheCameraPauseRuleAndNameButtonsDoTheirPart()
    {
        GameObject main = null, cueView = null, nineRule = null, eightRule = null;
        GameChangeCameraButton cameraSwap = null;
        GameRuleButton rule = null;
        Text name = null;
        // With DATAKEY_INT_GAME_ENEMY_STRONG at 3 the name shows the doubles text 1P; after it is
        // set to 1 and the scene is loaded again, it shows YOU.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG, 3);
        EngineHost.RegisterScene("UI", () =>
        {
            main = Make("MainCamera");
            cueView = Make("CueCamera");
            cueView.SetActive(false);
            cameraSwap = Make("CameraButton").AddComponent<GameChangeCameraButton>().Wire("_mainCamera", main.AddComponent<Camera>())
                .Wire("_mainViewList", new List<GameObject> { main }).Wire("_cueViewList", new List<GameObject> { cueView });
            nineRule = Make("NineRule");
            eightRule = Make("EightRule");
            nineRule.SetActive(false);
            eightRule.SetActive(false);
            rule = Make("RuleButton").AddComponent<GameRuleButton>().Wire("_nineRule", nineRule).Wire("_eightRule", eightRule);
            name = Make("Name").AddComponent<Text>();
            name.gameObject.AddComponent<GameRemainBallName>().Wire("_playerName", name).Wire("_defaultName", "YOU").Wire("_doublesName", "1P");
        });
        EngineHost.LoadScene("UI");
        EngineHost.Frame();
        Assert.Equal("1P", name.text);

        // Each click swaps which view list is active: first the cue view shows and the main one
        // hides, then back.
        cameraSwap.clickChangeCameraButton();
        Assert.False(main.activeSelf);
        Assert.True(cueView.activeSelf);
        cameraSwap.clickChangeCameraButton();
        Assert.True(main.activeSelf);
        Assert.False(cueView.activeSelf);

        // The pause button is made with new, not as a component; its clicks set Time.timeScale to
        // 0 and back to 1.
        new GamePauseButton().clickPauseButton();
        Assert.Equal(0f, Time.timeScale);
        new GamePauseButton().clickPauseReleaseButton();
        Assert.Equal(1f, Time.timeScale);

        // With game mode 1, the rule button shows EightRule and leaves NineRule hidden.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_MODE, 1);
        rule.clickRuleButton();
        Assert.True(eightRule.activeSelf);
        Assert.False(nineRule.activeSelf);

        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG, 1);
        EngineHost.LoadScene("UI");
        EngineHost.Frame();
        Assert.Equal("YOU", name.text);
    }

    /// <summary>
    /// The four cases fit index = (strong 3 ? 2 : 0) + (reverse ? 1 : 0): for example, strong 3
    /// with reverse true gives 2 + 1 = 3.
    /// </summary>
    [Theory]
    [InlineData(0, false, 0)]
    [InlineData(0, true, 1)]
    [InlineData(3, false, 2)]
    [InlineData(3, true, 3)]
    public void TheNameLabelIsPickedForTheTurn(int strong, bool reverse, int sprite)
    {
        LoadGame(0, strong);
        scene.nameLabel.changeLabel(reverse);
        Assert.Equal(scene.nameSprites[sprite], scene.nameLabelImage.sprite);
    }
}
