using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new start of the app with nothing saved, and plays the host for the game scene.
/// </summary>
public abstract class SceneTest
{
    protected GameScene scene;

    protected SceneTest()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
    }

    // Loads the game scene in a mode, as the title's start and difficulty buttons leave the prefs.
    protected GameScene LoadGame(int mode = 0, int strong = 0, Action<GameScene> extend = null)
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_MODE, mode);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_CLEAR_BALL_NUMBER, mode == 1 ? 8 : 9);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_GAME_ENEMY_STRONG, strong);
        EngineHost.RegisterScene("Game", () =>
        {
            scene = GameScene.Build();
            if (extend != null) extend(scene);
        });
        EngineHost.LoadScene("Game");
        return scene;
    }

    protected static GameObject Make(string name, GameObject parent = null) { return GameScene.Make(name, parent); }

    protected GameState.STATE State { get { return scene.state.getState(); } }

    protected void RunTo(GameState.STATE state, int maxFrames = 3600)
    {
        Assert.True(EngineHost.RunUntil(() => State == state, maxFrames), "state " + state + " not reached, still " + State);
    }

    // Shoots as the slider and the shot button do, then waits for the balls to move.
    protected void Shoot(float value = 0.5f)
    {
        RunTo(GameState.STATE.SHOT);
        EngineHost.Frame();
        scene.slider.value = value;
        scene.powerSlider.changePowerSlider();
        scene.powerSlider.shotPowerSlider();
        RunTo(GameState.STATE.MOVE_BALL);
    }

    // The physics engine's part: the cue ball meets a ball, which then moves.
    protected void Hit(Ball ball)
    {
        EngineHost.Collide("OnCollisionEnter", scene.ballInfo.CueBall, ball.gameObject);
        ball.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 2f);
        EngineHost.Frames(2);
    }

    protected void Cushion(Ball ball)
    {
        GameObject bumper = Make("Bumper");
        EngineHost.Collide("OnCollisionEnter", ball.gameObject, bumper);
        UnityEngine.Object.Destroy(bumper);
    }

    protected void Pocket(Ball ball, int pocket = 0)
    {
        EngineHost.Trigger("OnTriggerEnter", scene.pockets[pocket].gameObject, ball.gameObject);
        EngineHost.Trigger("OnTriggerEnter", scene.clearArea.gameObject, ball.gameObject);
    }

    // Every ball sleeps, and the game judges the shot.
    protected void StopAll()
    {
        EngineHost.Frame();
        foreach (Ball b in scene.ballInfo.BallList.Where(b => b)) b.GetComponent<Rigidbody>().Sleep();
        RunTo(GameState.STATE.TURN_CHANGE);
        EngineHost.Frames(2);
    }

    // Puts an object on a state's screen, and takes it off on another's, as the scene's screens would.
    protected static void OnScreen(GameScene s, GameObject go, GameState.STATE show, GameState.STATE hide)
    {
        go.SetActive(false);
        screenList(s, show, "_visibleList").Add(go);
        screenList(s, hide, "_disableList").Add(go);
    }

    static System.Collections.Generic.List<GameObject> screenList(GameScene s, GameState.STATE st, string field)
    {
        return (System.Collections.Generic.List<GameObject>)typeof(VisibleObject)
            .GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(s.screens[st]);
    }

    protected static int Played(AudioSource source, string clip)
    {
        return source.oneShots.Count(c => c.name == clip);
    }

    protected static void NoErrors()
    {
        Assert.Empty(EngineHost.errors);
    }
}
