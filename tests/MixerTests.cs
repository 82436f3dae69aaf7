/*
 * Checks the first level's mixer: loops with their spinning records, effects, the sync button,
 * songs loaded from an SD card into a loop, the equalizer and the record indicator. The
 * constructor restarts the engine and enters level 1, and xUnit builds a new instance for each
 * test, so every test starts from that screen. Sound state is read from the stub AudioSource,
 * whose time advances only while it plays. A record's spin is read as the z rotation of its Vinyl
 * object.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MixerTests : GameTest
{
    public MixerTests()
    {
        Start();
        Play("click Levels", "click level1");
    }

    static AudioSource Audio(string name)
    {
        return Get<AudioSource>(name);
    }

    static float Rotation(string name)
    {
        return GameObject.Find(name).transform.localEulerAngles.z;
    }

    [Fact]
    public void PlayPauseAndStopALoopAndItsRecord()
    {
        Play("click Play1", "wait 1");
        Assert.True(Audio("Loop1").isPlaying);
        Assert.False(Active("Play1"));
        float spun = Rotation("Vinyl1");
        Assert.True(spun > 0);

        Play("click Pause1", "wait 1");
        float time = Audio("Loop1").time;
        Assert.False(Audio("Loop1").isPlaying);
        // While paused, the record keeps its angle within 0.1. After Play1 the loop's time is past
        // the paused time, so playback resumes rather than restarting.
        Assert.Equal(spun, Rotation("Vinyl1"), 0.1);
        Play("click Play1");
        Assert.True(Audio("Loop1").time > time);

        // Stop rewinds both the sound and the record to zero and brings back the Play button.
        Play("click Stop1");
        Assert.False(Audio("Loop1").isPlaying);
        Assert.Equal(0, Audio("Loop1").time);
        Assert.Equal(0, Rotation("Vinyl1"));
        Assert.True(Active("Play1"));

        // Starting the second loop stops the first, so only one of the two loops plays at a time.
        Play("click Play2");
        Assert.True(Audio("Loop2").isPlaying);
        Assert.True(Active("Pause2"));
        Assert.False(Audio("Loop1").isPlaying);
    }

    [Fact]
    public void SyncRewindsEverySoundAndRecord()
    {
        // Sync rewinds every playing sound and the record while they keep playing. The margins
        // allow for a little play after the rewind.
        Play("click Play1", "click PlayFX2", "wait 1", "click Sync");
        Assert.True(Audio("Loop1").isPlaying);
        Assert.True(Audio("Loop1").time < 0.1f);
        Assert.True(Audio("FX2").time < 0.1f);
        Assert.True(Rotation("Vinyl1") < 10);
    }

    [Fact]
    public void EffectsPlayAndReset()
    {
        Play("click PlayFX1", "click PlayFX2", "wait 1");
        Assert.True(Audio("FX1").isPlaying);
        // One second of waiting is 30 frames of 1/30 s each, so FX2 has played about a full
        // second.
        Assert.True(Audio("FX2").time > 0.9f);
        Play("click ResetFX");
        Assert.False(Audio("FX1").isPlaying || Audio("FX2").isPlaying);
        Assert.Equal(0, Audio("FX1").time + Audio("FX2").time);
    }

    [Fact]
    public void SdCardSongsLoadIntoALoop()
    {
        var card = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(Path.Combine(card, "music"));
        File.WriteAllText(Path.Combine(card, "music", "a.ogg"), "a");
        File.WriteAllText(Path.Combine(card, "c.wav"), "c");
        File.WriteAllText(Path.Combine(card, "b.mp3"), "b");
        File.WriteAllText(Path.Combine(card, "notes.txt"), "");
        // SECONDARY_STORAGE lists card roots separated by colons. The first root does not exist,
        // so the temporary folder is the card found. Audio files from its top level and from
        // music/ are listed in name order.
        Environment.SetEnvironmentVariable("SECONDARY_STORAGE", "/no/such/card:" + card);
        Play("click Pause", "click Restart", "click SdCard1");
        // The variable is cleared straight away so that later tests find no card.
        Environment.SetEnvironmentVariable("SECONDARY_STORAGE", null);
        Assert.False(Active("NoSdCard"));
        Assert.Contains("  SdCardPanel\n    SdCardClose\n    a.ogg \"a.ogg\"\n    b.mp3 \"b.mp3\"\n    c.wav \"c.wav\"\n", Runner.Print());

        // Choosing a song closes the panel, marks the card button as set and loads the file into
        // Loop1 under its name without extension.
        Play("click b.mp3", "wait 0.5");
        Directory.Delete(card, true);
        Assert.False(Active("SdCardPanel"));
        Assert.Equal("sdcard-set", Sprite("SdCard1"));
        Assert.Equal("b", Audio("Loop1").clip.name);

        // Clicking a card button that is already set restores the loop's built-in clip.
        Play("click SdCard1");
        Assert.Equal("loop1", Audio("Loop1").clip.name);
        Assert.Equal("sdcard", Sprite("SdCard1"));
    }

    [Fact]
    public void WithoutAnSdCardThePanelSaysSo()
    {
        Play("click SdCard1");
        Assert.True(Active("NoSdCard"));
        Play("click SdCardClose");
        Assert.False(Active("SdCardPanel"));
    }

    [Fact]
    public void EqualizerSetsVolumeAndSpeed()
    {
        // The speed sliders set pitch: 2 on Loop1 and 0.5 on Loop2.
        Play("click Equalizer", "slide Volume1 0.5", "slide Speed1 2", "slide Speed2 0.5");
        Assert.Equal(0.5f, Audio("Loop1").volume);
        Assert.Equal(2, Audio("Loop1").pitch);
        Assert.Equal(0.5f, Audio("Loop2").pitch);
        Play("click EqualizerClose", "click Play1", "click Play2");
        Assert.False(Active("EqualizerPanel"));
        float first = Rotation("Vinyl1"), second = Rotation("Vinyl2");
        Play("wait 0.2");
        // Records spin in proportion to pitch, so over 0.2 s Loop1 at pitch 2 turns four times as
        // far as Loop2 at 0.5, to one decimal place.
        Assert.Equal(4 * (Rotation("Vinyl2") - second), Rotation("Vinyl1") - first, 1);
    }

    [Fact]
    public void RecordIndicatorShowsThePathAndHidesItself()
    {
        // The panel is built while inactive and is activated only once FilePathText has been
        // assigned.
        var panel = new GameObject("RecordIndicatorPanel");
        panel.SetActive(false);
        var indicator = panel.AddComponent<RecordIndicatorPanelScript>();
        indicator.FilePathText = panel.AddComponent<Text>();
        panel.SetActive(true);
        indicator.Initialize("/sdcard/record.mp4");
        Assert.Contains("RecordIndicatorPanel \"/sdcard/record.mp4\"", Runner.Print());
        // The indicator hides itself after five seconds: it is still shown at 4.9 and gone at 5.0.
        Play("wait 4.9");
        Assert.True(Active("RecordIndicatorPanel"));
        Play("wait 0.1");
        Assert.False(Active("RecordIndicatorPanel"));
    }
}
