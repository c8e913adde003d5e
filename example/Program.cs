using System;
using UnityEngine;

/// <summary>
/// Plays the host for one nine-ball shot: loads the game scene, shoots as the player does, plays the
/// physics engine's part, and runs frames until the game waits for the next shot. What it prints
/// comes from the game's own log.
/// </summary>
public static class Program
{
    public static int Main()
    {
        GameScene scene = null;
        EngineHost.Reset();
        EngineHost.RegisterScene("Title", () => GameScene.Make("StartButton").AddComponent<TitleStartButton>()
            .Wire("_gameMode", ConstData.GAME_MODE.MODE_NINEBALL).Wire("_clearNumber", 9));
        EngineHost.RegisterScene("Game", () => scene = GameScene.Build());
        EngineHost.LoadScene("Title");
        ((TitleStartButton)UnityEngine.Object.FindObjectOfType(typeof(TitleStartButton))).clickStartButton();
        EngineHost.LoadScene("Game");

        if (!EngineHost.RunUntil(() => scene.state.getState() == GameState.STATE.SHOT)) return fail("no shot");
        EngineHost.Frame();
        scene.slider.value = 0.5f;
        scene.powerSlider.changePowerSlider();
        scene.powerSlider.shotPowerSlider();
        if (!EngineHost.RunUntil(() => scene.state.getState() == GameState.STATE.MOVE_BALL)) return fail("no move");

        // The physics engine's part: the cue ball meets the 1, the 2 drops, then every ball sleeps.
        Ball one = scene.Ball(1), two = scene.Ball(2);
        EngineHost.Collide("OnCollisionEnter", scene.cueBall, one.gameObject);
        one.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 3f);
        EngineHost.Frames(2);
        EngineHost.Trigger("OnTriggerEnter", scene.pockets[0].gameObject, two.gameObject);
        EngineHost.Trigger("OnTriggerEnter", scene.clearArea.gameObject, two.gameObject);
        EngineHost.Frame();
        foreach (Ball b in scene.ballInfo.BallList) b.GetComponent<Rigidbody>().Sleep();

        if (!EngineHost.RunUntil(() => scene.state.getState() == GameState.STATE.SHOT)) return fail("no next shot");
        Console.WriteLine("Turn: " + scene.turnChange.TurnKind + ", player's turn: " + scene.turnChange.Turn);
        return EngineHost.errors.Count;
    }

    static int fail(string what)
    {
        Console.Error.WriteLine("Stopped: " + what);
        return 1;
    }
}
