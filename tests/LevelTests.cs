/*
 * Checks the in-level flow of the example: pausing and resuming, the end panel after a win or a
 * loss, stars and score, unlocking the next level, scene changes and the sound player's volume.
 * Each test unlocks a level, restarts the engine and enters that level from the main menu through
 * EnterLevel. It then drives the level with Play commands and reads labels, sprites, active
 * objects and saved progress. The function keys F1 to F4 each end the level in a way the
 * assertions then check.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// The level is unlocked before the restart so that the level list of the new scene can open
    /// it. A locked button loads nothing, as the main menu tests show for level2.
    /// </summary>
    void EnterLevel(int level)
    {
        LevelsInfo.SetStatus(level, true);
        Start();
        Play("click Levels", "click level" + level);
    }

    [Fact]
    public void PauseStopsTimeAndResumeBringsBackItsScale()
    {
        EnterLevel(1);
        // Setting a scale other than 1 checks that the pause remembers the scale in force rather
        // than restoring 1. Both Escape and Resume must give back 0.5.
        Time.timeScale = 0.5f;
        Assert.Contains("interstitial ad", Play("click Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("PausePanel"));
        Assert.False(Active("GamePanel"));
        Assert.True(MApplication.instance.pause);
        Play("key Escape");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Active("GamePanel"));
        Assert.False(MApplication.instance.pause);
        Play("key Escape", "click Resume");
        Assert.Equal(0.5f, Time.timeScale);
        // Clearing AdsManager.Instance checks that pausing still works when no ad can be shown.
        AdsManager.Instance = null;
        Play("click Pause");
        Assert.True(MApplication.instance.pause);
    }

    [Fact]
    public void AWonLevelEndsAfterTheDelayOfGameTimeAndUnlocksTheNext()
    {
        EnterLevel(1);
        // Time spent paused must not count toward the end delay. Four seconds while paused bring
        // no end panel, while three seconds after resuming do.
        Play("key F2", "click Pause", "wait 4");
        Assert.False(Active("EndPanel"));
        var printed = Play("click Resume", "wait 3");
        Assert.Contains("interstitial ad", printed);
        Assert.Contains("recording stopped", printed);
        Assert.Equal("You won!", Label("FinalLabel"));
        Assert.Equal("1000", Label("Score"));
        Assert.True(Active("NextLevel"));
        // The end panel stops time, as the pause does.
        Assert.Equal(0, Time.timeScale);
        Assert.True(LevelsInfo.GetStatus(2));
        Assert.Equal("empty", Sprite("Star1"));
    }

    [Fact]
    public void EndPanelShowsStarsLossAndNoScore()
    {
        EnterLevel(1);
        Play("key F3", "wait 3");
        Assert.Equal("fill", Sprite("Star3"));
        Assert.Equal(3, LevelsInfo.GetProgress(1));

        Play("click EndRestart", "key F4", "wait 3");
        Assert.Equal("You lose!", Label("FinalLabel"));
        Assert.False(Active("NextLevel"));

        // F1 ends the level with a win that shows no score panel but still offers the next level.
        Play("click EndRestart", "key F1", "wait 3");
        Assert.False(Active("ScorePanel"));
        Assert.True(Active("NextLevel"));

        Play("click EndRestart");
        // A later end reported directly, followed by the end delay, must leave the saved progress
        // of 3 unchanged.
        GameMenu.Instance.OnEnd(10, 5);
        Play("wait 3.1");
        Assert.Equal(3, LevelsInfo.GetProgress(1));
    }

    [Fact]
    public void TheLastLevelHasNoNextLevel()
    {
        EnterLevel(3);
        Play("key F1", "wait 3");
        Assert.Equal("You won!", Label("FinalLabel"));
        Assert.False(Active("NextLevel"));
        // On the last level's end panel, Escape returns to the main menu.
        Play("key Escape");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void RestartNextLevelAndMenuLoadTheirScenes()
    {
        EnterLevel(1);
        Assert.Contains("recording started", Printed);
        Play("click Pause", "click Restart");
        Assert.Equal("Level1", Scene);
        Assert.True(Active("GamePanel"));
        Play("key F1", "wait 3", "click NextLevel");
        Assert.Equal("Level2", Scene);
        Play("click Pause");
        int printed = Printed.Length;
        // The Menu button is invoked directly instead of through Play, so the loading panel and
        // the stopped recording can be seen before Runner.Frame applies the pending scene load.
        Get<UnityEngine.UI.Button>("Menu").onClick.Invoke();
        Assert.True(Active("LoadingPanel"));
        Assert.Contains("recording stopped", Printed.Substring(printed));
        Runner.Frame();
        Assert.Equal("MainMenu", Scene);
        Play("click Levels");
        Assert.Equal("unlocked", Sprite("level2"));
    }

    [Fact]
    public void SoundPlayerPlaysAtTheSoundVolumeFromTheSettings()
    {
        PlayerPrefs.SetFloat("soundVolume", 0.5f);
        EnterLevel(1);
        var clip = new AudioClip("hit");
        SoundPlayer.Instance.Play(clip);
        SoundPlayer.Instance.Play(clip, 0.5f);
        SoundPlayer.Instance.PlayAtPoint(clip, Vector3.zero);
        SoundPlayer.Instance.PlayAtPoint(clip, 0.5f, Vector3.zero);
        // The settings volume of 0.5 scales each call's own volume: no volume given yields 0.5,
        // and 0.5 × 0.5 = 0.25. PlayAtPoint behaves the same way.
        Assert.Contains("play hit volume 0.5\nplay hit volume 0.25\nplay hit volume 0.5\nplay hit volume 0.25\n", Printed);
    }
}
