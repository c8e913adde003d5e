using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game scene, built in code from the project's components and wired as the scene would wire them.
/// Build it inside a scene builder (EngineHost.RegisterScene), so the scripts wake once it is complete.
/// </summary>
public class GameScene
{
    public GameState state;
    public Camera mainCamera;
    public GameBallInfoManager ballInfo;
    public GameObject cueBall, cuePivot, cueStick, cueImage, cueBallParent, ballParent, ballPrefab, cueBallPrefab;
    public GameBallCreator ballCreator;
    public GamePowerSlider powerSlider;
    public Slider slider;
    public GameBallShotInit shotInit;
    public GameBallMoveObserver moveObserver;
    public readonly List<GameStageGoal> pockets = new List<GameStageGoal>();
    public GameBallClearArea clearArea;
    public GameTurnChangeDetector turnChange;
    public GameCommonTurnChangeDetector commonTurn;
    public GameCommonFoulDetector commonFoul;
    public GameNineTurnChangeDetector nineTurn;
    public GameNineFoulDetector nineFoul;
    public GameEightTurnChangeDetector eightTurn;
    public GameEightFoulDetector eightFoul;
    public GameReturnCueBall returnCueBall;
    public GameReturnFootSpot returnFootSpot;
    public GameRemainBallUIManager remainUI;
    public GameRemainNineBallUIManager nineUI;
    public GameRemainEightBallUIManager eightUI;
    public readonly List<GameObject> nineIcons = new List<GameObject>(), lowerIcons = new List<GameObject>(), higherIcons = new List<GameObject>();
    public GameObject lowerPanel, higherPanel, freePlaceholder;
    public readonly List<GameObject> playerFoulMarks = new List<GameObject>(), enemyFoulMarks = new List<GameObject>();
    public GameTurnEyecatch turnEyecatch;
    public GameFoulEyecatch foulEyecatch;
    public GameClearEyecatch clearEyecatch;
    public readonly List<GameObject> foulMessages = new List<GameObject>(), clearMessages = new List<GameObject>();
    public Image foulMessageImage, clearMessageImage, nameLabelImage;
    public readonly List<Sprite> foulSprites = new List<Sprite>(), clearSprites = new List<Sprite>(), nameSprites = new List<Sprite>();
    public GameChangePlayerNameLabel nameLabel;
    public GameTurnUIViewer turnUI;
    public readonly List<Text> nameTexts = new List<Text>();
    public ResultWinnerVisible result;
    public readonly List<GameObject> resultMessages = new List<GameObject>(), winnerTexts = new List<GameObject>();
    public GameObject winnerEffect;
    public GameObject selectHoleUI;
    public readonly List<Toggle> holeToggles = new List<Toggle>();
    public readonly List<GameSelectHole> selectHoles = new List<GameSelectHole>();
    public readonly List<GameObject> holeImages = new List<GameObject>();
    public GameDecideHole decideHole;
    public GameObject holeMessage;
    public GameInitHole initHole;
    public SoundManager sound;
    public AudioSource seSource, bgmSource;
    public BGMManager bgm;
    public FadeManager fade;
    public readonly Dictionary<GameState.STATE, VisibleObject> screens = new Dictionary<GameState.STATE, VisibleObject>();
    public readonly List<GameSingleState> states = new List<GameSingleState>();

    public static GameObject Make(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameObject ball(GameObject go)
    {
        go.layer = LayerMask.NameToLayer("Ball");
        go.AddComponent<Ball>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>().radius = ConstData.BALL_RADIUS;
        go.AddComponent<Renderer>();
        return go;
    }

    static List<T> list<T>(int count, System.Func<int, T> make)
    {
        List<T> items = new List<T>();
        for (int i = 0; i < count; i++) items.Add(make(i));
        return items;
    }

    T eyecatch<T>(GameObject ui, string name) where T : BaseEyecatch
    {
        GameObject go = Make(name, ui);
        go.SetActive(false);
        return go.AddComponent<T>().Wire("_canvasGroup", go.AddComponent<CanvasGroup>()).Wire("_fadeSec", 0.25f).Wire("_viewSec", 0.25f);
    }

    public static GameScene Build()
    {
        GameScene s = new GameScene();
        s.state = Make("GameState").AddComponent<GameState>().Wire("_stateList", s.states);
        GameObject system = Make("System");
        s.fade = system.AddComponent<FadeManager>();
        system.AddComponent<MouseDrag>();
        system.AddComponent<UITouchDetector>();
        system.AddComponent<EventSystem>();

        GameObject soundObj = Make("SoundManager");
        s.seSource = soundObj.AddComponent<AudioSource>();
        SEManager se = Make("SE", soundObj).AddComponent<SEManager>().Wire("_audioSource", s.seSource)
            .Wire("_clipList", list(4, i => new AudioClip { name = new[] { "sound_game_ball_collision", "sound_game_ball_pocket", "sound_result_success", "sound_result_faild" }[i] }));
        GameObject bgmObj = Make("BGM", soundObj);
        s.bgmSource = bgmObj.AddComponent<AudioSource>();
        s.bgm = bgmObj.AddComponent<BGMManager>().Wire("_audioSource", s.bgmSource);
        s.sound = soundObj.AddComponent<SoundManager>().Wire("_managerSE", se).Wire("_managerBGM", s.bgm);

        // The table: the camera looks down with the foot of the table (+z) at the top of the screen.
        GameObject camObj = Make("MainCamera");
        camObj.transform.position = new Vector3(0f, 20f, 0f);
        camObj.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
        s.mainCamera = camObj.AddComponent<Camera>();
        GameObject stage = Make("StageSet");
        GameObject floor = Make("Floor", stage);
        floor.transform.localPosition = new Vector3(0f, -0.85f, 0f);
        floor.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 20f);

        GameObject manager = Make("BallManager", stage);
        s.ballInfo = manager.AddComponent<GameBallInfoManager>();
        s.ballParent = Make("BallParent", manager);
        s.ballParent.transform.localPosition = new Vector3(0f, 0f, 4f);
        // The cue ball's parent lies on its back: local y runs along -z and local z is the height.
        s.cueBallParent = Make("CueBallParent", manager);
        s.cueBallParent.transform.localEulerAngles = new Vector3(270f, 0f, 0f);
        s.cueBall = ball(Make("CueBall", s.cueBallParent));
        s.cueBall.AddComponent<CueBall>();
        s.cueBall.transform.position = new Vector3(0f, 0f, -4f);
        s.cueBallPrefab = ball(EngineHost.NewPrefab("CueBall"));
        s.cueBallPrefab.AddComponent<CueBall>();
        s.ballPrefab = ball(EngineHost.NewPrefab("Ball"));

        s.cuePivot = Make("CuePivot", manager);
        s.cuePivot.AddComponent<CuePivot>().Wire("_parent", manager);
        s.cueStick = Make("Cue", s.cuePivot);
        s.cueStick.AddComponent<GameCueStick>();
        // The cue ball is listed with the balls from the start.
        s.ballInfo.Wire("_cuePivot", s.cuePivot).Wire("_cueBall", s.cueBall).Wire("_ballList", new List<Ball> { s.cueBall.GetComponent<Ball>() });

        List<Texture> textures = list<Texture>(15, i => new Texture { name = "ball" + (i + 1) });
        GameObject creator = Make("BallCreator", stage);
        s.ballCreator = creator.AddComponent<GameBallCreator>().Wire("_prefab", s.ballPrefab).Wire("_parent", s.ballParent)
            .Wire("_ballTextureList", textures)
            .Wire("_nineBallCreator", creator.AddComponent<GameNineBallCreator>())
            .Wire("_eightBallCreator", creator.AddComponent<GameEightBallCreator>());

        float[,] pocketAt = { { -4.5f, 9f }, { 4.5f, 9f }, { -4.7f, 0f }, { 4.7f, 0f }, { -4.5f, -9f }, { 4.5f, -9f } };
        for (int i = 0; i < 6; i++)
        {
            GameObject pocket = Make("Pocket" + i, stage);
            pocket.transform.localPosition = new Vector3(pocketAt[i, 0], 0f, pocketAt[i, 1]);
            SphereCollider c = pocket.AddComponent<SphereCollider>();
            c.isTrigger = true;
            pocket.layer = 2;
            s.pockets.Add(pocket.AddComponent<GameStageGoal>().Wire("_goalNumber", i));
            GameObject image = Make("HoleImage" + i, pocket);
            image.SetActive(false);
            s.holeImages.Add(image);
        }

        GameObject ui = Make("Canvas");
        // The remaining-ball UI: nine icons, and the two eight-ball groups with the 8 hidden in each.
        GameObject remain = Make("RemainBall", ui);
        s.remainUI = remain.AddComponent<GameRemainBallUIManager>();
        GameObject nine = Make("NineBallUI", remain);
        nine.SetActive(false);
        s.nineIcons.AddRange(list(9, i => Make("Ball" + (i + 1), nine)));
        s.nineUI = nine.AddComponent<GameRemainNineBallUIManager>().Wire("_remainNineBallUIList", s.nineIcons);
        GameObject eight = Make("EightBallUI", remain);
        eight.SetActive(false);
        s.lowerPanel = Make("LowerBalls", eight);
        s.lowerPanel.transform.localPosition = new Vector3(-200f, 0f, 0f);
        s.higherPanel = Make("HigherBalls", eight);
        s.higherPanel.transform.localPosition = new Vector3(200f, 0f, 0f);
        s.lowerPanel.SetActive(false);
        s.higherPanel.SetActive(false);
        s.freePlaceholder = Make("FreeBall", eight);
        s.lowerIcons.AddRange(list(8, i => Make("Ball" + (i + 1), s.lowerPanel)));
        s.higherIcons.AddRange(list(8, i => Make("Ball" + (i + 8), s.higherPanel)));
        s.lowerIcons[7].SetActive(false);
        s.higherIcons[0].SetActive(false);
        s.eightUI = eight.AddComponent<GameRemainEightBallUIManager>().Wire("_lowerEightBallUIList", s.lowerIcons)
            .Wire("_higherEightBallUIList", s.higherIcons).Wire("_lowerBalls", s.lowerPanel).Wire("_higherBalls", s.higherPanel)
            .Wire("_freeBall", s.freePlaceholder);
        s.remainUI.Wire("_nineBallUI", s.nineUI).Wire("_eightBallUI", s.eightUI);

        GameObject clearObj = Make("ClearArea", stage);
        clearObj.transform.localPosition = new Vector3(0f, -5f, 0f);
        BoxCollider clearBox = clearObj.AddComponent<BoxCollider>();
        clearBox.isTrigger = true;
        clearBox.size = new Vector3(12f, 1f, 22f);
        s.clearArea = clearObj.AddComponent<GameBallClearArea>().Wire("_mBallUI", s.remainUI);

        // The rules.
        GameObject rules = Make("Rules");
        s.commonTurn = rules.AddComponent<GameCommonTurnChangeDetector>().Wire("_clearArea", s.clearArea);
        s.commonFoul = rules.AddComponent<GameCommonFoulDetector>();
        s.nineFoul = rules.AddComponent<GameNineFoulDetector>().Wire("_clearArea", s.clearArea);
        s.nineTurn = rules.AddComponent<GameNineTurnChangeDetector>().Wire("_commonTurn", s.commonTurn)
            .Wire("_commonFoul", s.commonFoul).Wire("_nineFoul", s.nineFoul);
        s.eightFoul = rules.AddComponent<GameEightFoulDetector>();
        s.eightTurn = rules.AddComponent<GameEightTurnChangeDetector>().Wire("_commonTurn", s.commonTurn)
            .Wire("_commonFoul", s.commonFoul).Wire("_eightFoul", s.eightFoul).Wire("_uiEightBall", s.eightUI);

        GameObject foulUI = Make("FoulMarks", ui);
        s.playerFoulMarks.AddRange(list(3, i => Make("PlayerFoul" + i, foulUI)));
        s.enemyFoulMarks.AddRange(list(3, i => Make("EnemyFoul" + i, foulUI)));
        GameObject turnObj = Make("TurnChange");
        turnObj.SetActive(false);
        s.turnChange = turnObj.AddComponent<GameTurnChangeDetector>().Wire("_nineTurnChange", s.nineTurn)
            .Wire("_eightTurnChange", s.eightTurn).Wire("_playerFoulOnList", s.playerFoulMarks).Wire("_enemyFoulOnList", s.enemyFoulMarks);
        s.eightUI.Wire("_changeTurn", s.turnChange);

        // Choosing the pocket for the 8.
        s.selectHoleUI = Make("SelectHole", ui);
        s.selectHoleUI.SetActive(false);
        GameObject decide = Make("DecideButton", ui);
        decide.SetActive(false);
        s.holeMessage = Make("HoleMessage", ui);
        s.holeMessage.SetActive(false);
        s.decideHole = decide.AddComponent<GameDecideHole>().Wire("_holeImageList", s.holeImages).Wire("_messageObj", s.holeMessage);
        for (int i = 0; i < 6; i++)
        {
            GameObject t = Make("HoleToggle" + i, s.selectHoleUI);
            Toggle toggle = t.AddComponent<Toggle>();
            toggle.isOn = false;
            s.holeToggles.Add(toggle);
            s.selectHoles.Add(t.AddComponent<GameSelectHole>().Wire("_holeNumber", i).Wire("_toggle", toggle).Wire("_decideHole", s.decideHole));
        }
        s.selectHoleUI.AddComponent<GameHoleSelectManager>().Wire("_toggleList", s.holeToggles);
        GameObject initObj = Make("InitHole");
        initObj.SetActive(false);
        s.initHole = initObj.AddComponent<GameInitHole>().Wire("_decideHole", s.decideHole).Wire("_holeImageList", s.holeImages);
        s.eightFoul.Wire("_clearArea", s.clearArea).Wire("_mEightUI", s.eightUI).Wire("_turnChange", s.turnChange)
            .Wire("_decideHole", s.decideHole).Wire("_goalList", s.pockets);

        GameObject shotObj = Make("ShotInit");
        shotObj.SetActive(false);
        s.shotInit = shotObj.AddComponent<GameBallShotInit>().Wire("_clearArea", s.clearArea).Wire("_uiEight", s.eightUI)
            .Wire("_goalList", s.pockets);
        GameObject sliderObj = Make("PowerSlider", ui);
        s.slider = sliderObj.AddComponent<Slider>();
        s.cueImage = Make("CueImage", sliderObj);
        s.powerSlider = sliderObj.AddComponent<GamePowerSlider>().Wire("_slider", s.slider).Wire("_cueStick", s.cueStick)
            .Wire("_cueImage", s.cueImage);
        GameObject moveObj = Make("MoveObserver");
        moveObj.SetActive(false);
        s.moveObserver = moveObj.AddComponent<GameBallMoveObserver>();
        GameObject returnCue = Make("ReturnCueBall");
        returnCue.SetActive(false);
        s.returnCueBall = returnCue.AddComponent<GameReturnCueBall>().Wire("_clearArea", s.clearArea).Wire("_prefab", s.cueBallPrefab)
            .Wire("_parent", s.cueBallParent).Wire("_mainCamera", s.mainCamera);
        GameObject returnSpot = Make("ReturnFootSpot");
        returnSpot.SetActive(false);
        s.returnFootSpot = returnSpot.AddComponent<GameReturnFootSpot>().Wire("_turnChange", s.turnChange).Wire("_clearArea", s.clearArea)
            .Wire("_ballCreator", s.ballCreator).Wire("_mBallUI", s.remainUI);

        // The names of the two sides, and the eyecatches.
        GameObject names = Make("PlayerNames", ui);
        s.nameTexts.Add(Make("PlayerName", names).AddComponent<Text>());
        s.nameTexts.Add(Make("EnemyName", names).AddComponent<Text>());
        s.nameLabelImage = Make("NameLabel", ui).AddComponent<Image>();
        s.nameSprites.AddRange(list(4, i => new Sprite { name = "name_label_" + i }));
        s.nameLabel = s.nameLabelImage.gameObject.AddComponent<GameChangePlayerNameLabel>().Wire("_nameLabelList", s.nameSprites)
            .Wire("_detectChange", s.turnChange).Wire("_image", s.nameLabelImage);
        GameObject turnUIObj = Make("TurnUI", ui);
        turnUIObj.SetActive(false);
        s.turnUI = turnUIObj.AddComponent<GameTurnUIViewer>().Wire("_changeTurn", s.turnChange).Wire("_uiEight", s.eightUI)
            .Wire("_textList", s.nameTexts);

        s.turnEyecatch = s.eyecatch<GameTurnEyecatch>(ui, "TurnEyecatch");
        s.turnEyecatch.gameObject.AddComponent<GameTurnEyecatchChanger>().Wire("_messageList", new List<GameObject>())
            .Wire("_detectTurnChange", s.turnChange).Wire("_labelChange", s.nameLabel);
        s.foulEyecatch = s.eyecatch<GameFoulEyecatch>(ui, "FoulEyecatch");
        s.foulMessageImage = Make("FoulMessage", s.foulEyecatch.gameObject).AddComponent<Image>();
        s.foulSprites.AddRange(list(6, i => new Sprite { name = "foul_message_" + i }));
        s.foulEyecatch.gameObject.AddComponent<GameFoulEyecatchChanger>().Wire("_messageList", s.foulMessages)
            .Wire("_foulMessageList", s.foulSprites).Wire("_foulMessageImage", s.foulMessageImage)
            .Wire("_detectTurnChange", s.turnChange).Wire("_labelChange", s.nameLabel);

        GameObject resultObj = Make("Result", ui);
        resultObj.SetActive(false);
        s.resultMessages.AddRange(list(2, i => Make(i == 0 ? "WinMessage" : "LoseMessage", resultObj)));
        s.winnerTexts.AddRange(list(4, i => Make("WinnerText" + i, resultObj)));
        foreach (GameObject o in s.winnerTexts) o.SetActive(false);
        s.winnerEffect = Make("WinnerEffect", resultObj);
        s.winnerEffect.SetActive(false);
        s.result = resultObj.AddComponent<ResultWinnerVisible>().Wire("_messageList", s.resultMessages).Wire("_turnChange", s.turnChange)
            .Wire("_winnerEffect", s.winnerEffect).Wire("_winnerText", s.winnerTexts);
        resultObj.AddComponent<ResultManager>().Wire("_winVisible", s.result);
        s.clearEyecatch = s.eyecatch<GameClearEyecatch>(ui, "ClearEyecatch").Wire("_resultManager", resultObj);
        s.clearMessageImage = Make("ClearMessage", s.clearEyecatch.gameObject).AddComponent<Image>();
        s.clearSprites.AddRange(list(6, i => new Sprite { name = "clear_message_" + i }));
        s.clearEyecatch.gameObject.AddComponent<GameClearEyeacatchChanger>().Wire("_messageList", s.clearMessages)
            .Wire("_clearMessageList", s.clearSprites).Wire("_clearMessageImage", s.clearMessageImage)
            .Wire("_detectTurnChange", s.turnChange).Wire("_labelChange", s.nameLabel);

        // A screen for each state: what it shows, then what it hides.
        GameObject[] turnEnd = { turnObj, returnCue, returnSpot };
        s.screen(GameState.STATE.READY, new GameObject[0], new GameObject[0]);
        s.screen(GameState.STATE.TURN_EYECATCH, new[] { s.turnEyecatch.gameObject }, new[] { turnUIObj, shotObj, sliderObj });
        s.screen(GameState.STATE.SELECT_HOLE, new[] { s.selectHoleUI, decide, s.holeMessage }, new[] { s.turnEyecatch.gameObject });
        s.screen(GameState.STATE.SHOT, new[] { shotObj, sliderObj }, new[] { s.turnEyecatch.gameObject, s.selectHoleUI });
        s.screen(GameState.STATE.MOVE_BALL, new[] { moveObj }, new[] { shotObj, sliderObj });
        s.screen(GameState.STATE.TURN_CHANGE, turnEnd, new[] { moveObj });
        s.screen(GameState.STATE.FOUL_EYECATCH, new[] { s.foulEyecatch.gameObject }, turnEnd);
        s.screen(GameState.STATE.TURN_CHANGE_UI, new[] { initObj, turnUIObj }, new[] { turnObj, returnCue, returnSpot, s.foulEyecatch.gameObject });
        s.screen(GameState.STATE.CLEAR, new[] { s.clearEyecatch.gameObject }, new[] { turnObj, returnCue, returnSpot, s.foulEyecatch.gameObject, sliderObj, shotObj });

        return s;
    }

    void screen(GameState.STATE st, GameObject[] show, GameObject[] hide)
    {
        GameObject go = Make("Screen_" + st);
        states.Add(go.AddComponent<GameSingleState>().Wire("_state", st));
        screens[st] = go.AddComponent<VisibleObject>().Wire("_visibleList", new List<GameObject>(show)).Wire("_disableList", new List<GameObject>(hide));
    }

    // The balls on the table, by number.
    public Ball Ball(int number) { return ballInfo.searchBallByNumber(number); }
}
