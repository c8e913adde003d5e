/*
 * Drives eight-ball games through SceneTest's shot helpers and checks the rack, how the first ball
 * pocketed on an open table splits the low and high groups, which balls are legal and marked, the
 * eight's return to the foot spot, the call of a pocket for the eight, and how each eight-ball
 * shot is judged. Every test starts from loadEight, which adds a ball viewer whose markers are
 * parented to the markers field. It then plays shots through shot or clearLowGroupAndCall and
 * reads the results from scene.turnChange, scene.eightUI and scene.decideHole.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using CLEAR = ConstData.CLEAR_KIND;
using TURN = ConstData.TURN_KIND;

public class EightBallTests : SceneTest
{
    /// <summary>
    /// Parent of the markers the viewer creates; its child count is the number of marked balls, so
    /// loadEight must run before it is read.
    /// </summary>
    GameObject markers;

    /// <summary>
    /// Loads game 1 at the given strength; the setup callback wires the viewer to the scene's
    /// camera, the markers parent, a marker prefab and the turn state, and shows it only in SHOT
    /// and MOVE_BALL.
    /// </summary>
    GameScene loadEight(int strong = 0)
    {
        return LoadGame(1, strong, s =>
        {
            markers = Make("Markers");
            GameObject viewer = Make("EnableBallViewer");
            viewer.AddComponent<GameEnableBallViewer>().Wire("_mainCamera", s.mainCamera).Wire("_parent", markers)
                .Wire("_prefab", EngineHost.NewPrefab("Marker")).Wire("_turnChange", s.turnChange);
            OnScreen(s, viewer, GameState.STATE.SHOT, GameState.STATE.MOVE_BALL);
        });
    }

    /// <summary>
    /// Plays one whole shot: the cue ball touches `first` before anything else, the first four
    /// numbered balls in BallList reach a cushion, each listed ball is pocketed, then every ball
    /// stops so the turn is judged. With no numbers given, the shot pockets nothing.
    /// </summary>
    void shot(int first, params int[] pocketed)
    {
        Shoot();
        Hit(scene.Ball(first));
        // ToList picks the four balls once, from the balls on the table, before any Cushion call
        // runs.
        foreach (Ball b in scene.ballInfo.BallList.Where(b => b.BallNumber > 0).Take(4).ToList()) Cushion(b);
        foreach (int n in pocketed) Pocket(scene.Ball(n));
        StopAll();
    }

    /// <summary>
    /// Index n is ball number n, index 0 included, and holds whether isRightTargetBall accepts that
    /// ball for the side at the table.
    /// </summary>
    bool[] legal { get { return Enumerable.Range(0, 16).Select(n => scene.shotInit.isRightTargetBall(n)).ToArray(); } }

    // The player breaks pocketing a ball (the 15), then pockets the whole low group and calls a pocket (4) for the 8.
    void clearLowGroupAndCall(int pocket = 4, int breakBall = 15)
    {
        // Pocketing a ball on the break only keeps the player at the table; the groups stay open,
        // and a break that pockets the 8 brings the 8 back to the table.
        shot(1, breakBall);
        // The 1 is the first ball down on the open table, so the player takes the low group and
        // clears all seven in one shot, which leads on to the pocket choice.
        shot(1, 1, 2, 3, 4, 5, 6, 7);
        RunTo(GameState.STATE.SELECT_HOLE);
        // A pocket is chosen by turning its toggle on and selecting it, then confirmed with the
        // decide button.
        scene.holeToggles[pocket].isOn = true;
        scene.selectHoles[pocket].clickHoleSelect();
        scene.decideHole.clickDecideButton();
    }

    [Fact]
    public void RackingPutsEachBallOnceWithTheEightInTheMiddleAndOneOfEachGroupAtTheBackCorners()
    {
        loadEight();
        // One frame lets the rack be laid out before any position is read.
        EngineHost.Frame();
        Ball[] balls = scene.ballInfo.BallList.Where(b => b.BallNumber > 0).ToArray();
        Assert.Equal(Enumerable.Range(1, 15), balls.Select(b => b.BallNumber).OrderBy(n => n));
        Assert.Equal(scene.ballParent.transform.position, scene.Ball(8).transform.position);
        // The back row is every ball sharing the largest z; it must hold five, and its two outer
        // balls, lowest and highest x, must be one low and one high.
        float back = balls.Max(b => b.transform.position.z);
        Ball[] row = balls.Where(b => b.transform.position.z == back).OrderBy(b => b.transform.position.x).ToArray();
        Assert.Equal(5, row.Length);
        int[] corners = { row[0].BallNumber, row[4].BallNumber };
        Assert.Contains(corners, n => n < 8);
        Assert.Contains(corners, n => n > 8);
    }

    /// <summary>
    /// In the third row the player breaks without pocketing, so the opponent shoots and pockets the
    /// 3. The opponent takes low, PlayerLowBall becomes 2 for the player's high group, and
    /// isLowerGroup is still true because it follows the side at the table.
    /// </summary>
    [Theory]
    [InlineData(true, 3, true)]
    [InlineData(true, 11, false)]
    [InlineData(false, 3, false)]
    public void TheFirstBallPocketedOnTheOpenTableDecidesTheGroups(bool playerPockets, int number, bool playerLow)
    {
        loadEight();
        // Pocketing on the break decides only who shoots next; the field stays OPEN.
        if (playerPockets) shot(1, 15); else shot(1);
        Assert.Equal(ConstData.FIELD_STATE.OPEN, scene.turnChange.FieldState);
        Assert.Equal(0, scene.eightUI.PlayerLowBall);
        Assert.Equal(playerPockets, scene.turnChange.Turn);

        shot(number, number);
        Assert.Equal(TURN.CONTINUE, scene.turnChange.TurnKind);
        Assert.Equal(ConstData.FIELD_STATE.DEFAULT, scene.turnChange.FieldState);
        Assert.Equal(playerLow ? 1 : 2, scene.eightUI.PlayerLowBall);
        Assert.Equal(playerPockets ? playerLow : !playerLow, scene.eightUI.isLowerGroup());
        // The player's group panel sits at x = -200 and the other group's panel at 200.
        Assert.Equal(playerLow ? -200f : 200f, scene.lowerPanel.transform.localPosition.x);
        Assert.Equal(playerLow ? 200f : -200f, scene.higherPanel.transform.localPosition.x);
        Assert.True(scene.lowerPanel.activeSelf && scene.higherPanel.activeSelf);
        Assert.False(scene.freePlaceholder.activeSelf);
    }

    [Fact]
    public void TheLegalBallsAndTheirMarkersFollowTheGroups()
    {
        loadEight();
        RunTo(GameState.STATE.SHOT);
        Assert.Equal(0, markers.transform.childCount);
        shot(1, 15);
        RunTo(GameState.STATE.SHOT);
        // With the table open, isRightTargetBall accepts no ball, yet the viewer places 13
        // markers.
        Assert.DoesNotContain(true, legal);
        Assert.Equal(13, markers.transform.childCount);

        shot(1, 1, 2);
        RunTo(GameState.STATE.SHOT);
        // The 1 went down first, so the player holds the low group; only the 3 to 7 are legal, one
        // marker each.
        Assert.Equal(Enumerable.Range(0, 16).Select(n => n >= 3 && n <= 7), legal);
        Assert.Equal(5, markers.transform.childCount);
        Shoot();
        // The markers are removed as soon as the shot is taken.
        EngineHost.Frame();
        Assert.Equal(0, markers.transform.childCount);
        Hit(scene.Ball(3));
        foreach (int n in new[] { 3, 4, 5, 6, 7 }) Pocket(scene.Ball(n));
        StopAll();
        // Once the low group is gone, only the 8 is legal; of the low icons, only the eighth stays
        // lit.
        Assert.Equal(Enumerable.Range(0, 16).Select(n => n == 8), legal);
        Assert.True(scene.lowerIcons[7].activeSelf);
        Assert.False(scene.higherIcons[0].activeSelf);
        Assert.DoesNotContain(scene.lowerIcons.Take(7), icon => icon.activeSelf);
    }

    [Fact]
    public void TheFootSpotBringsBackAnEightPocketedBeforeTheGroupsAreSet()
    {
        loadEight();
        shot(1, 8);
        // A break that pockets the 8 keeps the player shooting, and the 8 is brought back.
        Assert.Equal(TURN.CONTINUE, scene.turnChange.TurnKind);
        Assert.NotNull(scene.Ball(8));
        shot(2, 2);
        Assert.Equal(ConstData.FIELD_STATE.DEFAULT, scene.turnChange.FieldState);
        // 15 is the cue ball plus 14 numbered balls: the 8 is back on the table and only the 2 is
        // gone.
        Assert.Equal(15, scene.ballInfo.BallList.Count);
    }

    [Fact]
    public void ThePocketForTheEightIsCalledOnceTheGroupIsCleared()
    {
        loadEight();
        shot(1, 15);
        shot(1, 1, 2, 3, 4, 5, 6, 7);
        // Clearing the group sets the stored pocket-choice flag, which sends the next turn through
        // SELECT_HOLE.
        Assert.True(PlayerPrefsX.GetBool(DataKey.DATAKEY_BOOL_GAME_SELECT_HOLE));
        RunTo(GameState.STATE.SELECT_HOLE);

        // Deciding with no pocket chosen leaves the game waiting in SELECT_HOLE.
        scene.decideHole.clickDecideButton();
        Assert.Equal(GameState.STATE.SELECT_HOLE, State);
        scene.holeToggles[2].isOn = true;
        scene.selectHoles[2].clickHoleSelect();
        // Turning the toggle off and selecting again does not withdraw the call, which stays at 2.
        scene.holeToggles[2].isOn = false;
        scene.selectHoles[2].clickHoleSelect();
        Assert.Equal(2, scene.decideHole.DecideHole);
        scene.decideHole.clickDecideButton();
        Assert.Equal(GameState.STATE.SHOT, State);
        Assert.Equal(Enumerable.Range(0, 6).Select(i => i == 2), scene.holeImages.Select(h => h.activeSelf));
        Assert.False(scene.holeMessage.activeSelf);

        // Showing and hiding the selection screen turns every toggle off, so a toggle left on is
        // not carried into the next choice.
        scene.holeToggles[5].isOn = true;
        scene.selectHoleUI.SetActive(true);
        scene.selectHoleUI.SetActive(false);
        Assert.DoesNotContain(scene.holeToggles, t => t.isOn);
        shot(8, 10);
        Assert.Equal(-1, scene.decideHole.DecideHole);
        Assert.DoesNotContain(scene.holeImages, h => h.activeSelf);
    }

    [Theory]
    [InlineData("eight on the open table", TURN.CLEAR, CLEAR.EIGHT_GROUP_YIET, false)]
    [InlineData("eight with the group left", TURN.CLEAR, CLEAR.EIGHT_GROUP_YIET, false)]
    [InlineData("eight in another pocket", TURN.CLEAR, CLEAR.EIGHT_ANOTHER_POCKET, false)]
    [InlineData("eight down on the break, its pocket called later, another pocket", TURN.CLEAR, CLEAR.EIGHT_ANOTHER_POCKET, false)]
    [InlineData("eight with the cue ball", TURN.CLEAR, CLEAR.EIGHT_SAME_TIMING_POCKET, false)]
    [InlineData("eight in the called pocket", TURN.CLEAR, CLEAR.EIGHT_POCKET, true)]
    [InlineData("another group first", TURN.FOUL, CLEAR.NONE, false)]
    public void TheEightBallRulesJudgeEachShot(string shot, TURN turn, CLEAR clear, bool playerShootsNext)
    {
        loadEight();
        // The first three cases play their deciding shot here. The last two leave the low group
        // cleared with pocket 0 or 4 called; in the first of those, the 8 went down on the break
        // and came back.
        switch (shot)
        {
            case "eight on the open table": this.shot(1, 15); this.shot(1, 8); break;
            case "eight with the group left": this.shot(1, 15); this.shot(1, 1); this.shot(2, 8); break;
            case "another group first": this.shot(1, 15); this.shot(1, 1); this.shot(12); break;
            case "eight down on the break, its pocket called later, another pocket": clearLowGroupAndCall(0, 8); break;
            default: clearLowGroupAndCall(); break;
        }
        // Pocket's second argument is the pocket index. The 8 goes into pocket 1 against a call of
        // 4 or 0, into the called 4 together with the cue ball, or into the called 4 alone, the
        // only row where the player shoots next.
        if (shot.Contains("another pocket") || shot == "eight with the cue ball" || shot == "eight in the called pocket")
        {
            if (shot.Contains("another pocket")) { Shoot(); Hit(scene.Ball(8)); Pocket(scene.Ball(8), 1); StopAll(); }
            if (shot == "eight with the cue ball") { Shoot(); Hit(scene.Ball(8)); Pocket(scene.Ball(8), 4); Pocket(scene.cueBall.GetComponent<Ball>()); StopAll(); }
            if (shot == "eight in the called pocket") { Shoot(); Hit(scene.Ball(8)); Pocket(scene.Ball(8), 4); StopAll(); }
        }
        Assert.Equal(turn, scene.turnChange.TurnKind);
        Assert.Equal(clear, scene.turnChange.ClearKind);
        // A foul kind is checked only for the foul row: the 12 was hit first while the shooter
        // held the low group.
        if (turn == TURN.FOUL) Assert.Equal(ConstData.FOUL_KIND.EIGHT_NO_HIT_GROUP, scene.turnChange.FoulKind);
        Assert.Equal(playerShootsNext, scene.turnChange.Turn);
        NoErrors();
    }
}
