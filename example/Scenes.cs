// The host's part: builds the game's scenes in code, as Unity would load them, and sets the scripts'
// fields and wires their buttons as the inspector would. Blank sprites and clips stand for the art.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// A single Fill and a single Empty sprite are handed to every star display built here: the
    /// rate stars, the level prefab's stars and the end panel's stars.
    /// </summary>
    static readonly Sprite Fill = new Sprite("fill"), Empty = new Sprite("empty");

    public static void Add()
    {
        Runner.AddScene("MainMenu", BuildMainMenu);
        // Level1 to Level3 all use BuildLevel, so the three level scenes are built alike; the
        // count matches the levelsCount of 3 given to LevelsInfo.
        for (int i = 1; i <= 3; i++) Runner.AddScene("Level" + i, BuildLevel);
    }

    static void BuildMainMenu()
    {
        // AddComponent passes a script to Runner.Wake only when its object is active, so a field
        // set afterwards, such as energy.label, comes after that call.
        var energy = Make("Energy").AddComponent<Energy>();
        // If this builder runs again while earlier copies are kept, each new copy's Awake destroys
        // that component, leaving one instance; the empty GameObjects stay.
        Make("MApplication").AddComponent<MApplication>();
        Make("AdsManager").AddComponent<AdsManager>();
        Make("EveryplayManager").AddComponent<EveryplayManager>();

        var root = Make("MainMenu");
        var menu = root.AddComponent<MainMenu>();
        menu.tutorial = menu.requireInternet = menu.useEnergy = true;
        menu.initPanel = Make("InitPanel");
        menu.notify = MakeLabel("Notify", menu.initPanel);
        menu.confirmButton = MakeButton("Confirm", menu.initPanel, menu.BackButton).gameObject;

        // Panels made with active false at the root stay out of GameObject.Find, so their buttons
        // cannot be clicked by name until something activates them.
        var main = menu.mainPanel = Make("MainPanel", null, false);
        MakeButton("Play", main, menu.PlayButton);
        MakeButton("Levels", main, menu.LevelsButton);
        MakeButton("Settings", main, menu.SettingsButton);
        var facebook = MakeButton("Facebook", main);
        facebook.onClick.AddListener(facebook.gameObject.AddComponent<OpenURL>().OnClick);
        var rate = main.AddComponent<RateButton>();
        // Star1 to Star3 also appear under the level prefab, its clones and the end panel; Find
        // returns the first active match in creation order.
        rate.stars = Enumerable.Range(1, 5).Select(i => MakeImage("Star" + i, main, Empty).gameObject).ToArray();
        foreach (var star in rate.stars) star.AddComponent<Button>();
        rate.rateLabel = MakeLabel("RateLabel", main, "Rate us:");
        rate.fill = Fill;
        rate.empty = Empty;

        menu.tutorialPanel = Make("TutorialPanel", null, false);
        MakeButton("TutorialNext", menu.tutorialPanel, menu.PlayButton);

        menu.levelsPanel = Make("LevelsPanel", null, false);
        MakeButton("LevelsBack", menu.levelsPanel, menu.BackButton);
        var levels = root.AddComponent<LevelsInfo>();
        levels.hasLevels = levels.useStars = true;
        levels.levelsCount = 3;
        levels.container = menu.levelsPanel;
        var prefab = Make("level");
        // Handed to Runner.Prefab before any component is added, so its state is settled when
        // AddComponent checks activeInHierarchy; a root object with the prefab flag counts as
        // inactive.
        Runner.Prefab(prefab);
        prefab.AddComponent<Image>();
        prefab.AddComponent<Button>();
        // The Level component is the prefab reference: Instantiate on a component copies its whole
        // GameObject and returns the copy's matching component.
        var level = levels.buttonPrefab = prefab.AddComponent<Level>();
        MakeLabel("Label", prefab);
        level.stars = Enumerable.Range(1, 3).Select(i => MakeImage("Star" + i, prefab, Empty)).ToArray();
        level.unlockImage = new Sprite("unlocked");
        level.lockImage = new Sprite("locked");
        level.fill = Fill;
        level.empty = Empty;

        var settings = menu.settingsPanel = Make("SettingsPanel", null, false);
        var sound = root.AddComponent<SoundSettings>();
        // MakeSlider sets value 1 before adding the listener, so building does not call the
        // handler; the listener drops the new value because the handlers take none.
        sound.soundVolume = MakeSlider("SoundSlider", settings, sound.SoundSlider_OnUpdate);
        sound.musicVolume = MakeSlider("MusicSlider", settings, sound.MusicSlider_OnUpdate);
        MakeButton("SoundToggle", settings, sound.Sound);
        MakeButton("MusicToggle", settings, sound.Music);
        sound.soundOn = Make("SoundOn", settings);
        sound.soundOff = Make("SoundOff", settings);
        sound.musicOn = Make("MusicOn", settings);
        sound.musicOff = Make("MusicOff", settings);
        MakeButton("SettingsBack", settings, menu.BackButton);

        menu.exitPanel = Make("ExitPanel", null, false);
        MakeButton("ExitYes", menu.exitPanel, menu.ExitButton);
        MakeButton("ExitNo", menu.exitPanel, menu.BackButton);
        menu.loadingPanel = Make("LoadingPanel", null, false);
        menu.energyBar = Make("EnergyBar");
        energy.label = MakeLabel("EnergyLabel", menu.energyBar);
        var orientation = root.AddComponent<OrientationAlignment>();
        orientation.horizontalPanel = Make("Horizontal");
        orientation.verticalPanel = Make("Vertical");
    }

    static void BuildLevel()
    {
        var menu = Make("GameMenu").AddComponent<GameMenu>();
        menu.debug = true;
        menu.gamePanel = Make("GamePanel");
        MakeButton("Pause", menu.gamePanel, menu.OnPause);
        BuildMixer(menu.gamePanel);

        var pause = menu.pausePanel = Make("PausePanel", null, false);
        MakeButton("Resume", pause, menu.OnBack);
        MakeButton("Restart", pause, menu.OnRestart);
        MakeButton("Menu", pause, menu.OnMenu);

        var end = menu.endPanel = Make("EndPanel", null, false);
        var final = end.AddComponent<FinalInfo>();
        // FinalInfo and GameMenu share one Text, so a write by either shows on the end panel.
        final.finalLabel = menu.finalLabel = MakeLabel("FinalLabel", end);
        final.scoresLabel = MakeLabel("Score", Make("ScorePanel", end));
        var stars = end.AddComponent<Stars>();
        stars.stars = Enumerable.Range(1, 3).Select(i => MakeImage("Star" + i, end, Empty)).ToArray();
        stars.fill = Fill;
        stars.empty = Empty;
        final.nextLevelButton = MakeButton("NextLevel", end, menu.OnNextLevel).gameObject;
        MakeButton("EndRestart", end, menu.OnRestart);
        MakeButton("EndMenu", end, menu.OnMenu);

        menu.userPanel = Make("UserPanel");
        menu.loadingPanel = Make("LoadingPanel", null, false);
        var player = Make("SoundPlayer");
        // The AudioSource is added before SoundPlayer, so it already exists when the active
        // object's new SoundPlayer is passed to Runner.Wake.
        player.AddComponent<AudioSource>();
        player.AddComponent<SoundPlayer>();
    }

    /// <summary>
    /// Builds two identical channels, index 0 and 1, then hands the loops, clips and vinyls to the
    /// mixer through its private fields.
    /// </summary>
    static void BuildMixer(GameObject game)
    {
        var mixer = game.AddComponent<SoundManagerScript>();
        // Index 0 marks a loop with no chosen song and 1 a loop with a song set, matching
        // SdCardScript.Set, which picks isSet ? 1 : 0.
        mixer.LoopButtonSprites = new[] { new Sprite("sdcard"), new Sprite("sdcard-set") };
        mixer.SdCardButtons = new SdCardScript[2];
        mixer.FXSounds = new SoundBaseScript[2];
        var loops = new SoundBaseScript[2];
        var vinyls = new VinylScript[2];
        for (int i = 0; i < 2; i++)
        {
            // A per-iteration copy for the lambdas: they capture variables, and i is shared by
            // every pass, so both buttons would see 2 after the loop.
            int index = i;
            string number = (i + 1).ToString();
            loops[i] = MakeSound("Loop" + number, game, "loop" + number);
            var play = MakeButton("Play" + number, game).gameObject;
            var pause = MakeButton("Pause" + number, game).gameObject;
            pause.SetActive(false);
            play.GetComponent<Button>().onClick.AddListener(() => { mixer.PlayMainLoop(index); pause.SetActive(true); play.SetActive(false); });
            pause.GetComponent<Button>().onClick.AddListener(() => { mixer.PauseMainLoop(index); play.SetActive(true); pause.SetActive(false); });
            var stop = MakeButton("Stop" + number, game).gameObject.AddComponent<StopButton>();
            stop.LoopIndex = i;
            stop.PlayBtn = play;
            stop.PauseBtn = pause;
            // Starts with sprite 0, the no-song look that SdCardScript.Set(false) also uses.
            var sdCard = MakeImage("SdCard" + number, game, mixer.LoopButtonSprites[0]).gameObject;
            // Button and the Image from MakeImage are added before SdCardScript, whose Start reads
            // the Button and whose Set reads the Image.
            sdCard.AddComponent<Button>();
            mixer.SdCardButtons[i] = sdCard.AddComponent<SdCardScript>();
            mixer.SdCardButtons[i].LoopIndex = i;
            vinyls[i] = Make("Vinyl" + number, game).AddComponent<VinylScript>();
            var fx = mixer.FXSounds[i] = MakeSound("FX" + number, game, "fx" + number);
            MakeButton("PlayFX" + number, game, fx.Play);
        }
        // Filled after the mixer was added to an active panel, so they are still unset when
        // AddComponent passes it to Runner.Wake; clips come in loop order, loop1 then loop2.
        Set(mixer, "_mainLoopClips", loops.Select(l => l.GetComponent<AudioSource>().clip).ToArray());
        Set(mixer, "_mainLoops", loops);
        Set(mixer, "_vinyls", vinyls);
        MakeButton("ResetFX", game, mixer.ResetFXs);
        MakeButton("Sync", game, mixer.Synchronize);
        MakeButton("Equalizer", game, mixer.ShowEqualizer);

        var equalizer = game.AddComponent<EqualizerPanelManagerScript>();
        var panel = equalizer.Panel = Make("EqualizerPanel", game, false);
        for (int i = 0; i < 2; i++)
        {
            // Slider i gets loop i as LinkedSound, so Volume1 and Speed1 act on Loop1.
            Set(MakeSlider("Volume" + (i + 1), panel).gameObject.AddComponent<VolumeSliderScript>(), "LinkedSound", loops[i]);
            Set(MakeSlider("Speed" + (i + 1), panel).gameObject.AddComponent<SpeedSliderScript>(), "LinkedSound", loops[i]);
        }
        MakeButton("EqualizerClose", panel, () => panel.SetActive(false));

        var sdCardPanel = game.AddComponent<SdCardPanelScript>();
        sdCardPanel.Panel = Make("SdCardPanel", game, false);
        sdCardPanel.NoSdCardMessage = MakeLabel("NoSdCard", sdCardPanel.Panel, "No SD card").gameObject;
        // Its Text goes on the button object itself, where SdCardPanelScript's
        // GetComponentInChildren finds it, since that search includes the object.
        sdCardPanel.SongButtonPrefab = MakeButton("Song", null);
        sdCardPanel.SongButtonPrefab.gameObject.AddComponent<Text>();
        Runner.Prefab(sdCardPanel.SongButtonPrefab.gameObject);
        MakeButton("SdCardClose", sdCardPanel.Panel, sdCardPanel.OnCloseButtonClick);
        mixer.LoadingSlider = MakeSlider("LoadingSlider", game);
        mixer.LoadingSlider.gameObject.SetActive(false);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        // Parenting comes before the active flag, so a hidden object is inactive before any
        // component is added and AddComponent does not pass its scripts to Runner.Wake.
        if (parent != null) gameObject.transform.SetParent(parent.transform, false);
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text MakeLabel(string name, GameObject parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image MakeImage(string name, GameObject parent, Sprite sprite)
    {
        var image = Make(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    static Button MakeButton(string name, GameObject parent, Action onClick = null)
    {
        var button = Make(name, parent).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Slider MakeSlider(string name, GameObject parent, Action onChange = null)
    {
        var slider = Make(name, parent).AddComponent<Slider>();
        slider.value = 1;
        if (onChange != null) slider.onValueChanged.AddListener(value => onChange());
        return slider;
    }

    static SoundBaseScript MakeSound(string name, GameObject parent, string clip)
    {
        var sound = Make(name, parent);
        sound.AddComponent<AudioSource>().clip = new AudioClip(clip);
        return sound.AddComponent<SoundBaseScript>();
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's loader does.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField with these flags finds fields declared on the runtime type and protected ones
        // it inherits; a name it cannot find gives null, and SetValue then throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
