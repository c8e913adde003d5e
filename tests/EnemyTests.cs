/*
 * Checks the computer opponent: when its object is switched on, how it turns the cue pivot and
 * shoots, and where the nine-ball and eight-ball AIs aim at each strength. loadWithEnemy builds
 * the AI object with a normal, a hard, a nine-ball and an eight-ball AI behind one GameEnemyAI. It
 * also adds a turn detector that switches the AI object on and the playerOnly object off for the
 * opponent's turn. Aims are checked as yaw angles from heading against the pivot's local Y angle,
 * or through shotDirection taken from the cue ball's velocity.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    /// <summary>
    /// ai holds every AI component and starts inactive; playerOnly stands for what the opponent's
    /// turn hides.
    /// </summary>
    GameObject ai, playerOnly;
    GameEightBallEnemyAI eightAI;

    /// <summary>
    /// The nine-ball and eight-ball AIs share one normal and one hard AI; eightAI is kept so
    /// calcCueTheta can be called directly.
    /// </summary>
    void loadWithEnemy(int mode, int strong)
    {
        LoadGame(mode, strong, s =>
        {
            ai = Make("EnemyAI");
            ai.SetActive(false);
            GameEnemyNormalAI normal = ai.AddComponent<GameEnemyNormalAI>().Wire("_cuePivot", s.cuePivot);
            GameEnemyHardAI hard = ai.AddComponent<GameEnemyHardAI>().Wire("_goalList", s.pockets).Wire("_cuePivot", s.cuePivot);
            GameNineBallEnemyAI nine = ai.AddComponent<GameNineBallEnemyAI>().Wire("_cuePivot", s.cuePivot).Wire("_normalAI", normal).Wire("_hardAI", hard);
            eightAI = ai.AddComponent<GameEightBallEnemyAI>().Wire("_cuePivot", s.cuePivot).Wire("_normalAI", normal).Wire("_hardAI", hard)
                .Wire("_eightUI", s.eightUI).Wire("_holeList", s.holeImages).Wire("_decideHole", s.decideHole);
            ai.AddComponent<GameEnemyAI>().Wire("_nineAI", nine).Wire("_eightAI", eightAI).Wire("_cuePivot", s.cuePivot)
                .Wire("_cueStick", s.cueStick.GetComponent<GameCueStick>());
            playerOnly = Make("PlayerOnly");
            GameObject detector = Make("TurnPlayerInfo");
            detector.AddComponent<GameChangeTurnPlayerInfoDetector>().Wire("_changeTurn", s.turnChange)
                .Wire("_enemyDontNeedList", new List<GameObject> { playerOnly }).Wire("_enemyAI", ai);
            OnScreen(s, detector, GameState.STATE.SHOT, GameState.STATE.MOVE_BALL);
        });
    }

    // The player breaks legally; the opponent's turn starts.
    void playerBreaks()
    {
        Shoot();
        Hit(scene.Ball(1));
        foreach (int n in new[] { 1, 2, 3, 4 }) Cushion(scene.Ball(n));
        StopAll();
        RunTo(GameState.STATE.SHOT);
    }

    /// <summary>
    /// Yaw in degrees from +z toward +x, in [0, 360). (1, 1) gives 45; (1, -1) gives -45 + 180 =
    /// 135; (-1, 1) gives -45 + 360 = 315. A target straight to the side divides by zero, and the
    /// infinite ratio still yields 90 or 270.
    /// </summary>
    static float heading(Vector3 from, Vector3 to)
    {
        float a = Mathf.Atan((to.x - from.x) / (to.z - from.z)) * 180f / Mathf.PI + (to.z < from.z ? 180f : 0f);
        return a < 0f ? a + 360f : a;
    }

    Vector3 cue { get { return scene.cueBall.transform.position; } }

    /// <summary>
    /// Dividing by 7 gives a unit vector only when the cue ball leaves at speed 7, which the first
    /// test asserts for the opponent's shot.
    /// </summary>
    Vector3 shotDirection
    {
        get
        {
            Vector3 v = scene.cueBall.GetComponent<Rigidbody>().velocity;
            return new Vector3(v.x, 0f, v.z) / 7f;
        }
    }

    [Fact]
    public void TheOpponentTurnsTheCueTheShortWayRoundAndShoots()
    {
        loadWithEnemy(0, 0);
        RunTo(GameState.STATE.SHOT);
        EngineHost.Frames(20);
        Assert.False(ai.activeSelf);
        Assert.True(playerOnly.activeSelf);

        playerBreaks();
        Assert.True(ai.activeSelf);
        Assert.False(playerOnly.activeSelf);
        // Ball 1 sits 5 units out at 0.35 rad, about 20.05°, while the pivot starts at 340°; the
        // short way crosses 0° over about 40°, the long way passes through 180°.
        scene.Ball(1).transform.position = cue + new Vector3(5f * Mathf.Sin(0.35f), 0f, 5f * Mathf.Cos(0.35f));
        scene.cuePivot.transform.localEulerAngles = new Vector3(0f, 340f, 0f);
        List<float> yaws = new List<float>();
        // Runs up to 80 frames, recording the yaw each frame while the opponent is still aiming.
        for (int i = 0; i < 80 && State == GameState.STATE.SHOT; i++) { EngineHost.Frame(); yaws.Add(scene.cuePivot.transform.localEulerAngles.y); }

        Assert.Equal(GameState.STATE.MOVE_BALL, State);
        // A yaw under 10 shows the turn crossed 0°; none between 21 and 339 shows it never went
        // the long way round.
        Assert.Contains(yaws, y => y < 10f);
        Assert.DoesNotContain(yaws, y => y > 21f && y < 339f);
        Assert.Equal(0.35f * 180f / Mathf.PI, scene.cuePivot.transform.localEulerAngles.y, 2);
        Assert.Equal(new Vector3(Mathf.Sin(0.35f), 0f, Mathf.Cos(0.35f)), shotDirection);
        Assert.False(ai.activeSelf);
        Assert.Equal(3, Played(scene.seSource, "sound_game_ball_collision"));
    }

    [Fact]
    public void TwoPlayersOnOneDeviceGetNoComputerTurn()
    {
        // With strength DOUBLE, the detector leaves the AI off after the break and the game waits
        // in SHOT.
        loadWithEnemy(0, (int)ConstData.ENEMY_STRONG.DOUBLE);
        playerBreaks();
        EngineHost.Frames(30);
        Assert.False(ai.activeSelf);
        Assert.True(playerOnly.activeSelf);
        Assert.Equal(GameState.STATE.SHOT, State);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(2, true)]
    public void TheNineBallOpponentAimsAtTheLowestBallByItsStrength(int strong, bool pocketAcrossZero = false)
    {
        loadWithEnemy(0, strong);
        playerBreaks();
        // Every ball above the 2 moves 20 units further along z, leaving only the 1 and the 2 near
        // the cue ball.
        foreach (Ball b in scene.ballInfo.BallList.Where(b => b.BallNumber > 2)) b.transform.position += new Vector3(0f, 0f, 20f);
        // The 1 is 8 units away at 30°, since atan(4 / 6.928) is 30°; the 2 is about 3 units away
        // at about 20.5°, roughly 0.5 units off that line.
        Vector3 one = cue + new Vector3(4f, 0f, 6.928f);
        scene.Ball(1).transform.position = one;
        // The 2 stands in the straight line's way, a little to its left.
        scene.Ball(2).transform.position = cue + new Vector3(1.067f, 0f, 2.848f);
        if (pocketAcrossZero)
        {
            // The 2 is the lowest ball, at 1.4°; pocket 0 lies 18° off that heading across 0°, pocket 1 55° off it.
            scene.ballInfo.removeBall(scene.Ball(1));
            scene.cueBall.transform.position = new Vector3(-3.2f, 0f, -4f);
            one = scene.Ball(2).transform.position = new Vector3(-3f, 0f, 4f);
        }
        RunTo(GameState.STATE.MOVE_BALL, 200);

        float yaw = scene.cuePivot.transform.localEulerAngles.y;
        if (strong == 0) Assert.Equal(heading(cue, one), yaw, 2);
        // Strength 1 turns off the straight line, yet a ball-sized sphere cast along the shot
        // still meets the 1 first, so it aims past the 2.
        if (strong == 1)
        {
            Assert.NotEqual(heading(cue, one), yaw, 1);
            RaycastHit hit;
            Assert.True(Physics.SphereCast(new Ray(cue, shotDirection), ConstData.BALL_RADIUS, out hit, 100f, LayerMask.GetMask("Ball")));
            Assert.Equal(1, hit.collider.GetComponent<Ball>().BallNumber);
        }
        if (strong == 2)
        {
            // The pocket nearest in angle from the ball is the top right one; the cue aims one ball's width behind.
            Vector3 pocket = scene.pockets[pocketAcrossZero ? 0 : 1].transform.position;
            // The ghost point is one ball diameter behind the target on the pocket line, where the
            // cue ball's centre must be at contact to send the target toward the pocket.
            Vector3 ghost = one - (pocket - one).normalized * (2f * ConstData.BALL_RADIUS);
            Assert.Equal(heading(cue, ghost), yaw, 2);
        }
    }

    [Fact]
    public void TheEightBallOpponentAimsAtTheNearestBallItMayHitAndCallsAPocketForTheEight()
    {
        loadWithEnemy(1, 0);
        RunTo(GameState.STATE.SHOT);
        Ball eight = scene.Ball(8), three = scene.Ball(3), twelve = scene.Ball(12);
        eight.transform.position = cue + new Vector3(0f, 0f, 1.5f);
        three.transform.position = cue + new Vector3(-2f, 0f, 1f);
        twelve.transform.position = cue + new Vector3(1.5f, 0f, 0.5f);
        // Of the three placed balls, the 8, 1.5 away, is nearest, yet on the open table the AI
        // picks the 12, about 1.58 away, over the 3, about 2.24 away.
        Assert.Equal(heading(cue, twelve.transform.position), eightAI.calcCueTheta(), 2);

        // Setting the group field to 1 makes isLowerGroup true, so the AI turns to the 3 though
        // the 12 is nearer, and it calls no pocket yet.
        scene.eightUI.Wire("_playerGroup", 1);
        Assert.True(scene.eightUI.isLowerGroup());
        Assert.Equal(heading(cue, three.transform.position), eightAI.calcCueTheta(), 2);
        Assert.Equal(-1, scene.decideHole.DecideHole);

        // With the 1 to 7 gone, only the 8 is left to aim at, and calcCueTheta also calls a pocket
        // from 0 to 5 and lights its image.
        foreach (Ball b in scene.ballInfo.BallList.Where(b => b.BallNumber > 0 && b.BallNumber < 8).ToList()) scene.ballInfo.removeBall(b);
        Assert.Equal(heading(cue, eight.transform.position), eightAI.calcCueTheta(), 2);
        int called = scene.decideHole.DecideHole;
        Assert.InRange(called, 0, 5);
        Assert.True(scene.holeImages[called].activeSelf);
    }
}
