/*
 * Checks the game's sound and number displays in scenes built in code: the pocket sound, what
 * unknown clip names do, BGMChanger's music across scene loads, the sound toggle's mute kept
 * through a restart, ball number labels placed over their balls at two screen sizes, and a stage
 * button's digit images. Scenes come from LoadGame or from RegisterScene builders, and the checks
 * read the audio sources' recorded one-shots and clips.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundAndDisplayTests : SceneTest
{
    [Fact]
    public void APocketedBallPlaysThePocketSoundAndAnUnknownClipPlaysNothing()
    {
        LoadGame();
        RunTo(GameState.STATE.SHOT);
        EngineHost.Trigger("OnTriggerEnter", scene.pockets[2].gameObject, scene.Ball(3).gameObject);
        Assert.Equal(1, Played(scene.seSource, "sound_game_ball_pocket"));

        // Unknown clip names, for sound effects and music alike, add no one-shot and start no
        // music.
        int before = scene.seSource.oneShots.Count;
        SoundManager.Instance.ManagerSE.playSoundEffect("sound_none");
        SoundManager.Instance.ManagerBGM.PlayBGM("bgm_none", 0f, true);
        Assert.Equal(before, scene.seSource.oneShots.Count);
        Assert.False(scene.bgmSource.isPlaying);
    }

    /// <summary>
    /// Builds one BGMChanger entry: the scene it applies to, the clip to play there and its
    /// _isReset flag.
    /// </summary>
    static BGMChanger.SceneStartBGM entry(string sceneName, string clip, bool isReset)
    {
        return new BGMChanger.SceneStartBGM().Wire("_sceneName", sceneName).Wire("_clipName", clip).Wire("_isReset", isReset);
    }

    [Fact]
    public void BGMChangerPlaysEachScenesClipAndKeepsItOverChanges()
    {
        AudioSource source = null;
        EngineHost.RegisterScene("Title", () =>
        {
            GameObject go = Make("Sound");
            source = go.AddComponent<AudioSource>();
            BGMManager bgm = go.AddComponent<BGMManager>().Wire("_audioSource", source)
                .Wire("_clipList", new List<AudioClip> { new AudioClip { name = "bgm_title" }, new AudioClip { name = "bgm_game" } });
            go.AddComponent<SoundManager>().Wire("_managerBGM", bgm);
            // The later checks read this same source after three other scenes load, so the sound
            // object is marked to be kept.
            go.AddComponent<DontDestoryObject>();
            go.AddComponent<BGMChanger>().Wire("_bgmList", new List<BGMChanger.SceneStartBGM> {
                entry("Title", "bgm_title", true), entry("Game", "bgm_game", true), entry("Result", "bgm_game", false) });
        });
        // Game, Result and Puzzle each hold one empty object, and Puzzle has no BGM entry at all.
        foreach (string name in new[] { "Game", "Result", "Puzzle" }) EngineHost.RegisterScene(name, () => Make("Stage"));

        EngineHost.LoadScene("Title");
        Assert.True(source.isPlaying);
        Assert.Equal("bgm_title", source.clip.name);
        Assert.True(source.loop);

        // Ten frames after Game loads, the title clip still plays at a lowered volume; by forty
        // frames the game clip plays at full volume.
        EngineHost.LoadScene("Game");
        EngineHost.Frames(10);
        Assert.Equal("bgm_title", source.clip.name);
        Assert.True(source.volume < 1f);
        EngineHost.Frames(30);
        Assert.Equal("bgm_game", source.clip.name);
        Assert.Equal(1f, source.volume);

        // Result's entry names the clip already playing with _isReset off, and Puzzle has no
        // entry; in both scenes the game clip keeps playing at full volume.
        foreach (string name in new[] { "Result", "Puzzle" })
        {
            EngineHost.LoadScene(name);
            EngineHost.Frames(10);
            Assert.True(source.isPlaying);
            Assert.Equal("bgm_game", source.clip.name);
            Assert.Equal(1f, source.volume);
        }
        NoErrors();
    }

    Toggle startApp()
    {
        Toggle t = null;
        EngineHost.RegisterScene("Title", () =>
        {
            GameObject go = Make("Title");
            go.AddComponent<SoundManager>();
            go.AddComponent<InitData>();
            t = Make("SoundToggle", go).AddComponent<Toggle>();
            // The toggle's change goes to SoundButton.clickSoundButton, as a scene's toggle would
            // wire it.
            t.onValueChanged = t.gameObject.AddComponent<SoundButton>().Wire("_toggle", t).clickSoundButton;
        });
        EngineHost.LoadScene("Title");
        EngineHost.Frame();
        return t;
    }

    [Fact]
    public void TheSoundToggleMutesUnmutesAndTheSavedVolumeIsAppliedAtTheNextStart()
    {
        Toggle toggle = startApp();
        Assert.True(toggle.isOn);
        Assert.Equal(1f, AudioListener.volume);

        toggle.isOn = false;
        Assert.Equal(0f, AudioListener.volume);
        // Muting saves -80 under the sound key and sets the listener volume to 0.
        Assert.Equal(-80f, PlayerPrefs.GetFloat(DataKey.DATAKEY_FLOAT_SOUND));
        toggle.isOn = true;
        Assert.Equal(1f, AudioListener.volume);
        toggle.isOn = false;

        // Only the engine is reset, not the prefs that the base constructor wipes, so this start
        // reads the muted state saved above.
        EngineHost.Reset();
        toggle = startApp();
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(toggle.isOn);
        toggle.isOn = true;
        Assert.Equal(1f, AudioListener.volume);
    }

    [Theory]
    [InlineData(640, 1136)]
    [InlineData(1080, 1440)]
    public void ABallsNumberLabelSitsOnTheBall(int width, int height)
    {
        EngineHost.SetScreen(width, height);
        GameObject area = null;
        List<Image> labels = null;
        LoadGame(0, 0, s =>
        {
            area = Make("NumberArea", Make("Canvas2"));
            area.transform.localPosition = new Vector3(12f, -30f, 0f);
            labels = Enumerable.Range(1, 9).Select(n => Make("Label" + n, area).AddComponent<Image>()).ToList();
            area.AddComponent<GameBallNumberViewArea>().Wire("_numberLabelList", labels).Wire("_mainCamera", s.mainCamera);
        });
        EngineHost.Frame();

        // The expected scale is the smaller of the two ratios to 640 by 1136. It is 1 for
        // 640x1136, and min(1.6875, 1.268) ≈ 1.268 for 1080x1440.
        float scale = Mathf.Min(width / 640f, height / 1136f);
        foreach (Ball ball in scene.ballInfo.BallList.Where(b => b.BallNumber > 0))
        {
            Vector3 onScreen = scene.mainCamera.WorldToScreenPoint(ball.transform.position);
            // A label's canvas position is its area's offset plus its own; scaled and moved to the
            // screen centre, it must land on the ball's projected point.
            Vector3 label = area.transform.localPosition + labels[ball.BallNumber - 1].transform.localPosition;
            Assert.Equal(onScreen.x, width / 2f + label.x * scale, 2);
            Assert.Equal(onScreen.y, height / 2f + label.y * scale, 2);
        }
    }

    [Fact]
    public void AStageButtonShowsItsNumberInDigitImages()
    {
        PazzleSelectButton button = null;
        EngineHost.RegisterScene("Select", () =>
        {
            Make("Numbers").AddComponent<NumberTextCreator>()
                .Wire("_spriteList", Enumerable.Range(0, 10).Select(i => new Sprite { name = "number_level_puzzle_" + i }).ToList());
            button = Make("StageButton").AddComponent<PazzleSelectButton>();
        });
        EngineHost.LoadScene("Select");
        // Twelve gives two digit images, 1 then 2, left to right.
        button.StageNum = 12;
        EngineHost.Frames(2);

        Transform number = button.transform.GetChild(0);
        Assert.Equal(2, number.childCount);
        Image first = number.GetChild(0).GetComponent<Image>(), second = number.GetChild(1).GetComponent<Image>();
        Assert.Equal("number_level_puzzle_1", first.sprite.name);
        Assert.Equal("number_level_puzzle_2", second.sprite.name);
        Assert.True(first.transform.localPosition.x < second.transform.localPosition.x);
    }
}
