/*
 * Checks the main menu scene: the start-up panel and its notices, energy spent and restored over
 * time, moving between panels with buttons and Escape, sound and music settings, rating stars,
 * external links and the layout for the screen's orientation. Each test sets PlayerPrefs as
 * needed, calls Start to load the first scene, then drives it with Play commands and reads labels,
 * sprites and active objects. Calling Start a second time within a test simulates a restart that
 * keeps PlayerPrefs, which is how these tests check that values persist.
 */
using System;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void StartOpensTheMenuWithEnergyAndTheLocalisation()
    {
        Start();
        Assert.True(Active("MainPanel"));
        Assert.False(Active("InitPanel"));
        Assert.Equal("30 / 30", Label("EnergyLabel"));
        Assert.DoesNotContain("Exception", Printed);
    }

    [Fact]
    public void StartWaitsForTheInternetOrForEnergy()
    {
        // Without internet, the start-up panel shows a notice that Confirm dismisses to reach the
        // menu.
        Start(NetworkReachability.NotReachable);
        Assert.Equal("For full functionality need internet connection.", Label("Notify"));
        Play("click Confirm");
        Assert.True(Active("MainPanel"));

        // Zero energy with a launch time of now leaves no time in which to restore any. The notice
        // therefore has no Confirm, and the menu stays closed.
        PlayerPrefs.SetInt("energy", 0);
        PlayerPrefs.SetString("lastTimeLaunch", DateTime.Now.Ticks.ToString());
        Start();
        Assert.Equal("Low energy. Please wait...", Label("Notify"));
        Assert.False(Active("Confirm"));
        Assert.False(Active("MainPanel"));
    }

    [Fact]
    public void PlayOpensTheTutorialThenTheLevelsAndSpendsEnergy()
    {
        Start();
        // Play and TutorialNext each cost one energy from the full 30.
        Assert.Contains("interstitial ad", Play("click Play"));
        Assert.True(Active("TutorialPanel"));
        Assert.Equal(29, PlayerPrefs.GetInt("energy"));
        Play("click TutorialNext");
        Assert.True(Active("LevelsPanel"));
        Assert.Equal(28, PlayerPrefs.GetInt("energy"));
    }

    [Fact]
    public void LevelListOpensUnlockedLevelsWithTheirStars()
    {
        LevelsInfo.SetStatus(3, true);
        LevelsInfo.SetProgress(1, 2);
        Start();
        Play("click Levels");
        Assert.Equal("unlocked", Sprite("level1"));
        Assert.Equal("locked", Sprite("level2"));
        Assert.Equal("unlocked", Sprite("level3"));
        // Runner.Print indents each level of children by two spaces. The two filled stars follow
        // the progress of 2 set above.
        Assert.Contains("level1 [unlocked]\n    Label \"1\"\n    Star1 [fill]\n    Star2 [fill]\n    Star3 [empty]\n", Runner.Print());

        // A locked level's button leaves the menu scene in place.
        Play("click level2");
        Assert.Equal("MainMenu", Scene);
        Get<UnityEngine.UI.Button>("level1").onClick.Invoke();
        Assert.True(Active("LoadingPanel"));
        Runner.Frame();
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void BackButtonsAndEscapeGoOneScreenBack()
    {
        Start();
        Play("click Levels", "click LevelsBack", "click Settings", "key Escape");
        Assert.True(Active("MainPanel"));
        Assert.Contains("interstitial ad", Play("key Escape"));
        Assert.True(Active("ExitPanel"));
        Play("click ExitNo");
        Assert.True(Active("MainPanel"));
        AdsManager.Instance = null;
        Play("key Escape");
        Assert.True(Active("ExitPanel"));
        Play("click ExitYes");
        Assert.True(Runner.Quit);
    }

    [Fact]
    public void EnergyRestoresOnePerHalfHourAndKeepsTheRest()
    {
        PlayerPrefs.SetInt("energy", 10);
        // Ninety-five minutes at one energy per half hour give 3 energy, so 10 becomes 13. The
        // remaining 5 minutes are stored as timeStock toward the next point.
        PlayerPrefs.SetString("lastTimeLaunch", DateTime.Now.AddMinutes(-95).Ticks.ToString());
        Start();
        Assert.Equal("13 / 30", Label("EnergyLabel"));
        Assert.Equal(5, (int)TimeSpan.FromTicks(long.Parse(PlayerPrefs.GetString("timeStock"))).TotalMinutes);
        Play("key W", "key S", "key S");
        Assert.Equal(12, PlayerPrefs.GetInt("energy"));

        // Twenty-nine plus the 3 restored would pass 30, so both the label and the stored energy
        // must stop at 30, even after W.
        PlayerPrefs.SetInt("energy", 29);
        PlayerPrefs.SetString("lastTimeLaunch", DateTime.Now.AddMinutes(-95).Ticks.ToString());
        Start();
        Play("key W");
        Assert.Equal("30 / 30", Label("EnergyLabel"));
        Assert.Equal(30, PlayerPrefs.GetInt("energy"));
    }

    [Fact]
    public void SoundSettingsAreKeptAcrossARestart()
    {
        Start();
        // Toggling sound mutes it and swaps SoundOn for SoundOff. A music slider at 0.25 is not a
        // mute, so MusicOn stays shown.
        Play("click Settings", "click SoundToggle", "slide MusicSlider 0.25");
        Assert.Equal(0, MSound.volume);
        Assert.True(Active("SoundOff"));
        Assert.False(Active("SoundOn"));
        Assert.True(Active("MusicOn"));

        // After the restart the sliders show the saved values. Toggling sound back gives volume 1,
        // and toggling music mutes it.
        Start();
        Play("click Settings");
        Assert.Equal(0, Get<UnityEngine.UI.Slider>("SoundSlider").value);
        Assert.Equal(0.25f, Get<UnityEngine.UI.Slider>("MusicSlider").value);
        Play("click SoundToggle", "click MusicToggle");
        Assert.Equal(1, MSound.volume);
        Assert.Equal(0, MMusic.volume);
        Assert.True(Active("MusicOff"));
    }

    [Fact]
    public void RatingIsSavedAndTheFifthStarOpensTheStore()
    {
        Start();
        // A rating of three fills Star3 but not Star4, and the label still invites a rating.
        Play("click Star3");
        Assert.Equal("fill", Sprite("Star3"));
        Assert.Equal("empty", Sprite("Star4"));
        Assert.Equal("Rate us:", Label("RateLabel"));
        Assert.Contains("OpenURL https://play.google.com/", Play("click Star5"));

        // After a restart the saved rating of five is shown, and the label changes to show it as
        // the player's rating.
        Start();
        Assert.Equal("fill", Sprite("Star5"));
        Assert.Equal("Your Rating:", Label("RateLabel"));
    }

    [Fact]
    public void FacebookOpensItsAddress()
    {
        Start();
        Assert.Contains("OpenURL https://www.facebook.com/sampledeveloper", Play("click Facebook"));
    }

    [Fact]
    public void OrientationFollowsTheScreen()
    {
        Start();
        // A screen taller than it is wide shows only the Vertical layout; a wider one shows only
        // Horizontal.
        Play("screen 600 900");
        Assert.True(Active("Vertical"));
        Assert.False(Active("Horizontal"));
        Play("screen 900 600");
        Assert.True(Active("Horizontal"));
        Assert.False(Active("Vertical"));
    }
}
