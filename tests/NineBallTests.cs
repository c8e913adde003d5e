/*
 * Plays nine-ball games through SceneTest's helpers and checks the rack, which screen each
 * GameState shows, the turn eyecatch and pocket choice, the power slider and shot, and the record
 * of the first ball touched. It also checks the end of ball movement, the verdict for each kind of
 * shot, three fouls in a row, the return of the cue ball and the 9 after a scratch, pocketed-ball
 * bookkeeping, and the foul and clear eyecatches. Most tests call LoadGame with defaults, pass the
 * turn to the other side with legalBreak, and read the verdict from scene.turnChange, where the
 * rule tests read Turn true as the player shooting next.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using FOUL = ConstData.FOUL_KIND;
using CLEAR = ConstData.CLEAR_KIND;
using TURN = ConstData.TURN_KIND;

public class NineBallTests : SceneTest
{
    /// <summary>
    /// Read afresh each time, since a scratch replaces the cue ball object.
    /// </summary>
    CueBall cue { get { return scene.ballInfo.CueBall.GetComponent<CueBall>(); } }

    // A legal break: the 1 is hit and four balls reach a cushion; the other side shoots next.
    void legalBreak()
    {
        Shoot();
        Hit(scene.Ball(1));
        foreach (int n in new[] { 1, 2, 3, 4 }) Cushion(scene.Ball(n));
        StopAll();
        // Checking the verdict here makes any test built on legalBreak fail at once if the break
        // stops counting as legal.
        Assert.Equal(TURN.TURN_CHANGE, scene.turnChange.TurnKind);
    }

    [Fact]
    public void RackingPutsTheOneInFrontAndTheNineInTheMiddle()
    {
        // The stored pocket-choice flag is set before loading so the test can see that loading
        // clears it.
        PlayerPrefsX.SetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE, true);
        LoadGame();
        EngineHost.Frame();

        Ball[] balls = scene.ballInfo.BallList.Where(b => b.BallNumber > 0).ToArray();
        Assert.Equal(Enumerable.Range(1, 9), balls.Select(b => b.BallNumber).OrderBy(n => n));
        // The 1 is at the front, with the smallest z; the 9 sits exactly at the mean of all nine
        // positions, the rack's centre.
        Assert.Equal(balls.Min(b => b.transform.position.z), scene.Ball(1).transform.position.z);
        Vector3 middle = new Vector3(balls.Average(b => b.transform.position.x), 0f, balls.Average(b => b.transform.position.z));
        Assert.Equal(middle, scene.Ball(9).transform.position);
        Assert.False(PlayerPrefsX.GetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE));
        Assert.Equal(GameState.STATE.TURN_EYECATCH, State);
    }

    [Fact]
    public void TheScreensFollowTheStateAndOnlyTheFirstMatchingScreenCounts()
    {
        GameObject extra = null;
        LoadGame(0, 0, s =>
        {
            extra = Make("Extra");
            extra.SetActive(false);
            GameObject second = Make("SecondShotScreen");
            // A second SHOT screen is appended after the scene's own; its extra object stays
            // hidden because only the first matching screen is shown.
            s.states.Add(second.AddComponent<GameSingleState>().Wire("_state", GameState.STATE.SHOT));
            second.AddComponent<VisibleObject>().Wire("_visibleList", new System.Collections.Generic.List<GameObject> { extra })
                .Wire("_disableList", new System.Collections.Generic.List<GameObject>());
        });
        RunTo(GameState.STATE.SHOT);
        Assert.True(scene.slider.gameObject.activeSelf);
        Assert.False(scene.turnEyecatch.gameObject.activeSelf);
        Assert.False(extra.activeSelf);

        // Changing the state directly swaps the screens without any shot.
        scene.state.changeState(GameState.STATE.MOVE_BALL);
        Assert.True(scene.moveObserver.gameObject.activeSelf);
        Assert.False(scene.slider.gameObject.activeSelf);
    }

    [Fact]
    public void ATurnStartsWithTheShootersNameInYellowAndTheEyecatchEndsInShotOrTheHoleChoice()
    {
        LoadGame();
        legalBreak();
        // After the break, the other side is at the table: its name, index 1, turns yellow and the
        // name label takes its sprite.
        RunTo(GameState.STATE.TURN_EYECATCH);
        Assert.Equal(Color.white, scene.nameTexts[0].color);
        Assert.Equal(Color.yellow, scene.nameTexts[1].color);
        Assert.Equal(scene.nameSprites[1], scene.nameLabelImage.sprite);
        // With the flag on, the eyecatch leads to SELECT_HOLE instead of SHOT.
        PlayerPrefsX.SetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE, true);
        RunTo(GameState.STATE.SELECT_HOLE);
        Assert.True(scene.selectHoleUI.activeSelf);

        // Clearing the flag and setting DecideHole directly lets the shot go ahead; the 1 hit with
        // a cushion passes the turn back to the player, index 0.
        PlayerPrefsX.SetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE, false);
        scene.decideHole.DecideHole = 0;
        scene.decideHole.clickDecideButton();
        Shoot();
        Hit(scene.Ball(1));
        Cushion(scene.Ball(1));
        StopAll();
        RunTo(GameState.STATE.TURN_EYECATCH);
        Assert.Equal(Color.yellow, scene.nameTexts[0].color);
        Assert.Equal(Color.white, scene.nameTexts[1].color);
        RunTo(GameState.STATE.SHOT);
    }

    [Fact]
    public void TheSliderPullsTheCueAndItsReleaseShootsTheCueBallAlongThePivot()
    {
        LoadGame();
        RunTo(GameState.STATE.SHOT);
        EngineHost.Frame();
        // The stick's rest position, taken before the slider moves it.
        Vector3 rest = scene.cueStick.transform.localPosition;
        scene.slider.value = 0.5f;
        scene.powerSlider.changePowerSlider();
        // At slider 0.5, the stick draws back 2 units along local y and 2·tan 20°, about 0.73,
        // along local z.
        Assert.Equal(rest + new Vector3(0f, 2f, 2f * Mathf.Tan(20f * Mathf.PI / 180f)), scene.cueStick.transform.localPosition);

        scene.slider.value = 0f;
        // Releasing at 0 shoots nothing: the state stays SHOT and the cue ball does not move.
        scene.powerSlider.shotPowerSlider();
        EngineHost.Frames(20);
        Assert.Equal(GameState.STATE.SHOT, State);
        Assert.Equal(Vector3.zero, scene.cueBall.GetComponent<Rigidbody>().velocity);

        scene.cuePivot.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        scene.slider.value = 0.5f;
        scene.powerSlider.shotPowerSlider();
        RunTo(GameState.STATE.MOVE_BALL, 20);
        // At yaw 90, the shot runs along +x at 0.5 × 9 + 1 = 5.5; afterwards the stick returns to
        // rest and the slider to 0.
        Assert.Equal(new Vector3(0.5f * 9f + 1f, 0f, 0f), scene.cueBall.GetComponent<Rigidbody>().velocity);
        Assert.Equal(rest, scene.cueStick.transform.localPosition);
        Assert.Equal(0f, scene.slider.value);
        Assert.Equal(1, Played(scene.seSource, "sound_game_ball_collision"));
    }

    [Fact]
    public void TheFirstBallTouchedThatMovesIsRecordedAndResetForTheNextShot()
    {
        LoadGame();
        Shoot();
        // A raw collision with the 4 that is not followed by the 4 moving leaves CollisionNumber
        // at 0.
        EngineHost.Collide("OnCollisionEnter", scene.cueBall, scene.Ball(4).gameObject);
        EngineHost.Frames(12);
        Assert.Equal(0, cue.CollisionNumber);
        Hit(scene.Ball(2));
        Hit(scene.Ball(3));
        // The first ball hit that moves, the 2, is kept; hitting the 3 afterwards does not replace
        // it.
        Assert.Equal(2, cue.CollisionNumber);
        Assert.Equal(3, Played(scene.seSource, "sound_game_ball_collision"));

        foreach (int n in new[] { 1, 2, 3, 4 }) Cushion(scene.Ball(n));
        StopAll();
        RunTo(GameState.STATE.SHOT);
        Assert.Equal(0, cue.CollisionNumber);
        // Before the next shot, the record is back at 0 and only the 1, the lowest ball, is marked
        // EnableBall.
        Assert.Equal(new[] { 1 }, scene.ballInfo.BallList.Where(b => b.EnableBall).Select(b => b.BallNumber));
    }

    [Fact]
    public void TheGameMovesToTheTurnChangeOnceWhenEveryBallSleeps()
    {
        LoadGame();
        Shoot();
        // Every ball but the 5 is put to sleep, so the 5 alone keeps the shot in MOVE_BALL.
        foreach (Ball b in scene.ballInfo.BallList.Where(b => b.BallNumber != 5)) b.GetComponent<Rigidbody>().Sleep();
        scene.Ball(5).GetComponent<Rigidbody>().velocity = new Vector3(1f, 0f, 0f);
        EngineHost.Frames(5);
        Assert.Equal(GameState.STATE.MOVE_BALL, State);
        scene.Ball(5).GetComponent<Rigidbody>().Sleep();
        // One frame after the last ball sleeps, the game moves on to TURN_CHANGE and hides the
        // movement observer.
        EngineHost.Frame();
        Assert.Equal(GameState.STATE.TURN_CHANGE, State);
        Assert.False(scene.moveObserver.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("break without cushions", TURN.FOUL, FOUL.COMMON_BREAK_FOUL, CLEAR.NONE, false)]
    [InlineData("break pocketing a ball", TURN.CONTINUE, FOUL.NONE, CLEAR.NONE, true)]
    [InlineData("scratch", TURN.FOUL, FOUL.COMMON_POCKET_CUEBALL, CLEAR.NONE, true)]
    [InlineData("nine on a legal shot", TURN.CLEAR, FOUL.NONE, CLEAR.NINE_POCKET, false)]
    [InlineData("not the lowest first", TURN.FOUL, FOUL.NINE_NO_HIT_MIN, CLEAR.NONE, true)]
    [InlineData("no contact", TURN.FOUL, FOUL.COMMON_NO_HIT, CLEAR.NONE, true)]
    [InlineData("no cushion", TURN.FOUL, FOUL.COMMON_NO_HIT_CUSION, CLEAR.NONE, true)]
    [InlineData("pocketing a ball", TURN.CONTINUE, FOUL.NONE, CLEAR.NONE, false)]
    [InlineData("lowest with a cushion", TURN.TURN_CHANGE, FOUL.NONE, CLEAR.NONE, true)]
    public void TheNineBallRulesJudgeEachShot(string shot, TURN turn, FOUL foul, CLEAR clear, bool playerShootsNext)
    {
        LoadGame();
        // Rows not named for the break start after a legal break, so the other side shoots them
        // and shooter is false; the break rows are shot by the player.
        if (!shot.StartsWith("break")) legalBreak();
        // Saved before the shot to tell whether the turn moved.
        bool shooter = scene.turnChange.Turn;
        Shoot();
        switch (shot)
        {
            case "break without cushions": Hit(scene.Ball(1)); Cushion(scene.Ball(1)); break;
            case "break pocketing a ball": Hit(scene.Ball(1)); Pocket(scene.Ball(5)); break;
            case "scratch": Hit(scene.Ball(1)); Pocket(scene.cueBall.GetComponent<Ball>()); break;
            case "nine on a legal shot": Hit(scene.Ball(1)); Pocket(scene.Ball(9)); break;
            case "not the lowest first": Hit(scene.Ball(3)); Cushion(scene.Ball(3)); break;
            case "no contact": Cushion(scene.cueBall.GetComponent<Ball>()); break;
            case "no cushion": Hit(scene.Ball(1)); break;
            // The 1 is hit first and the 6 drops in pocket 3 with no cushion, yet the pocketing
            // keeps the turn with a CONTINUE.
            case "pocketing a ball": Hit(scene.Ball(1)); Pocket(scene.Ball(6), 3); break;
            case "lowest with a cushion": Hit(scene.Ball(1)); Cushion(scene.Ball(1)); break;
        }
        StopAll();
        Assert.Equal(turn, scene.turnChange.TurnKind);
        Assert.Equal(foul, scene.turnChange.FoulKind);
        Assert.Equal(clear, scene.turnChange.ClearKind);
        Assert.Equal(playerShootsNext, scene.turnChange.Turn);
        // The turn changes hands exactly when the verdict is not a clear and the next shooter
        // differs from this one; on a clear, the winner keeps it. For a scratch the other side
        // shot, so Turn goes from false to true.
        Assert.Equal(turn != TURN.CLEAR && playerShootsNext != shooter, scene.turnChange.Turn != shooter);
        // The cue ball is free to place only after a foul.
        Assert.Equal(turn == TURN.FOUL, cue.FreeBall);
        NoErrors();
    }

    [Fact]
    public void AThirdFoulInARowGivesTheGameToTheOtherSide()
    {
        // DOUBLE strength keeps the computer from playing the other side's shots.
        LoadGame(0, (int)ConstData.ENEMY_STRONG.DOUBLE);
        legalBreak();
        for (int foul = 1; foul <= 3; foul++)
        {
            Shoot();
            // The other side's cue ball touches only a cushion: a no-contact foul that lights one
            // more of its three foul marks.
            Cushion(scene.cueBall.GetComponent<Ball>());
            StopAll();
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i < foul), scene.enemyFoulMarks.Select(m => m.activeSelf));
            if (foul < 3)
            {
                // The other side misses without a foul, which leaves the count as it is.
                Shoot();
                Hit(scene.Ball(1));
                Cushion(scene.Ball(1));
                StopAll();
            }
        }
        Assert.Equal(TURN.CLEAR, scene.turnChange.TurnKind);
        Assert.Equal(CLEAR.COMMON_THREE_FOUL, scene.turnChange.ClearKind);
        // The third foul ends the game in the player's favour.
        Assert.True(scene.turnChange.Turn);
    }

    [Fact]
    public void AfterAScratchANewCueBallIsPutOnTheTableAndAPocketedNineComesBack()
    {
        LoadGame();
        legalBreak();
        Shoot();
        GameObject oldCue = scene.cueBall;
        Hit(scene.Ball(1));
        // The cue ball and the 9 drop in pockets 1 and 2 on the same shot.
        Pocket(oldCue.GetComponent<Ball>(), 1);
        Pocket(scene.Ball(9), 2);
        StopAll();

        Assert.Equal(TURN.FOUL, scene.turnChange.TurnKind);
        // A GameObject converts to false once destroyed: the old cue ball is gone and a new one is
        // made, listed in BallList and free to place.
        Assert.False(oldCue);
        GameObject newCue = scene.ballInfo.CueBall;
        Assert.True(newCue);
        Assert.Contains(newCue.GetComponent<Ball>(), scene.ballInfo.BallList);
        Assert.True(newCue.GetComponent<CueBall>().FreeBall);
        Assert.NotNull(scene.Ball(9));
        // The 9 is back on the table and its icon, index 8, is lit again.
        Assert.True(scene.nineIcons[8].activeSelf);
        RunTo(GameState.STATE.SHOT);
        NoErrors();
    }

    [Fact]
    public void APocketedBallIsRecordedMarkedGoneHiddenInTheUIAndRemoved()
    {
        LoadGame();
        RunTo(GameState.STATE.SHOT);
        Ball four = scene.Ball(4);
        Pocket(four, 5);
        // The pocketing is recorded at once: the ball is marked gone, listed in pocket 5, its icon
        // at index 3 hidden, and it is counted in the clear area.
        Assert.False(four.Exist);
        Assert.Equal(new[] { 4 }, scene.pockets[5].GoalNumberList);
        Assert.False(scene.nineIcons[3].activeSelf);
        Assert.True(scene.clearArea.hasClearBall(4));
        // The ball object is destroyed a frame later, after which scene.Ball(4) finds nothing.
        EngineHost.Frame();
        Assert.False(four);
        Assert.Null(scene.Ball(4));
    }

    [Fact]
    public void TheFoulEyecatchShowsTheFoulAndFlipsTheNameBeforeTheTurnChangeUI()
    {
        LoadGame();
        legalBreak();
        Shoot();
        // The other side hits the 2 before the lowest ball, which is a foul.
        Hit(scene.Ball(2));
        Cushion(scene.Ball(2));
        StopAll();
        RunTo(GameState.STATE.FOUL_EYECATCH);
        Assert.Equal(scene.foulSprites[4], scene.foulMessageImage.sprite);
        Assert.Equal(scene.nameSprites[1], scene.nameLabelImage.sprite);
        // Allows up to 200 frames for the foul eyecatch to finish; then it is hidden and the turn
        // is the player's.
        RunTo(GameState.STATE.TURN_EYECATCH, 200);
        Assert.False(scene.foulEyecatch.gameObject.activeSelf);
        Assert.True(scene.turnChange.Turn);
    }

    [Theory]
    [InlineData(0, true, "sound_result_success", 0)]
    [InlineData(0, false, "sound_result_faild", 1)]
    [InlineData(3, false, "sound_result_success", 3)]
    public void TheClearEyecatchShowsTheClearAndThenTheWinner(int strong, bool playerWins, string sound, int winnerText)
    {
        // With playerWins, the player breaks and pockets the 9 at once; otherwise the other side
        // does it after legalBreak.
        LoadGame(0, strong);
        if (!playerWins) legalBreak();
        Shoot();
        Hit(scene.Ball(1));
        Pocket(scene.Ball(9));
        StopAll();
        RunTo(GameState.STATE.CLEAR);
        Assert.Equal(scene.clearSprites[5], scene.clearMessageImage.sprite);
        // Waits up to 200 frames for the result screen's Update flag, then two frames for it to
        // show.
        Assert.True(EngineHost.RunUntil(() => scene.result.Update, 200));
        EngineHost.Frames(2);
        // Strength 3 shows the player's result message, the winner effect and the success sound
        // even when the other side pocketed the 9.
        bool shownAsPlayer = playerWins || strong == 3;
        Assert.Equal(shownAsPlayer, scene.resultMessages[0].activeSelf);
        Assert.Equal(!shownAsPlayer, scene.resultMessages[1].activeSelf);
        Assert.Equal(shownAsPlayer, scene.winnerEffect.activeSelf);
        Assert.True(scene.winnerTexts[winnerText].activeSelf);
        Assert.Equal(1, Played(scene.seSource, sound));
        NoErrors();
    }
}
