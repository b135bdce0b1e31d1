using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The scripts share static state (PlayerPrefs, Time.timeScale, the singletons), so one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new launch: no scene objects, nothing stored, time running, sound on, and
/// what the stand-in prints captured. Scenes are built by the player, as the program joins them.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// Collects everything written to Console once the constructor redirects it, so Printed holds
    /// only this test's lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        // Destroying each object takes its children with it. An AdController object left by an
        // earlier test goes too, because Destroy does not check the kept flag.
        foreach (GameObject active in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(active);
        }
        // With the instance cleared, the next Player.Start makes a new AdController and Mediation.
        AdController.instance = null;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        // Reset so that this test's first MainMenu load counts as a first visit, which the first
        // sound test relies on.
        MainMenu.soundIsFirstTime = true;
        Console.SetOut(output);
    }

    protected string Printed
    {
        get { return output.ToString(); }
    }

    protected string LastLine
    {
        // TrimEnd drops the final newline, so the last element is the last printed line rather
        // than an empty string.
        get { return Printed.TrimEnd().Split('\n').Last(); }
    }

    protected int Count(string line)
    {
        // Only whole lines equal to the text count, so "Ad shown: rewardedVideo" is not counted as
        // "Ad shown".
        return Printed.Split('\n').Count(l => l == line);
    }

    protected static T Script<T>() where T : Object
    {
        // Single also checks that exactly one active instance exists, and throws on none or
        // several.
        return Object.FindObjectsOfType<T>().Single();
    }

    protected static GameObject Find(string name)
    {
        // Only objects active in their hierarchy are found, so null means hidden, under an
        // inactive parent, or destroyed. The objects under the inactive Prefabs never match.
        return GameObject.Find(name);
    }

    protected static Gameplay PlayLevel(int level)
    {
        // The scene loaded is always "Level1"; which level it plays comes from GameManager.
        GameManager.Instance.selected_Level = level;
        Player.Start("Level1");
        return Script<Gameplay>();
    }

    protected static void ClearEnemies()
    {
        // Both enemies must be active: otherwise Find returns null, and Destroy casts it and calls
        // Remove on it, which throws.
        Object.Destroy(Find("Enemy1"));
        Object.Destroy(Find("Enemy2"));
    }

    /// <summary>
    /// The stored sound setting, the music's last word and the sound button's sprite agree.
    /// </summary>
    protected void AssertSound(bool on)
    {
        Assert.Equal(on ? 1 : 0, PlayerPrefs.GetInt("Sound"));
        // The music line must be the last thing printed, so call this right after the sound
        // changes.
        Assert.Equal(on ? "BGSound: music plays" : "BGSound: music stopped", LastLine);
        Assert.Equal(on ? "on" : "off", Find("Btn_Sound").GetComponent<Image>().sprite.name);
    }

    /// <summary>
    /// The loading screen is up, and the scene comes after three seconds, not before.
    /// </summary>
    protected void AssertLoadingThen(string scene)
    {
        Assert.NotNull(Find("Loading"));
        // 28 frames bring time to 2.8 seconds, then 4 more bring it to 3.2, bracketing the
        // three-second load.
        Player.Wait(2.8f);
        Assert.DoesNotContain("Scene loaded: " + scene, Printed);
        Player.Wait(0.4f);
        Assert.Contains("Scene loaded: " + scene, Printed);
    }

    /// <summary>
    /// The panel is shown and time is frozen behind it.
    /// </summary>
    protected static void AssertFrozenBehind(string panel)
    {
        Assert.NotNull(Find(panel));
        // At scale zero Engine time stops, so timers with a delay stay waiting.
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>
    /// Win comes once, after that many seconds and not before.
    /// </summary>
    protected void AssertWinAfter(float seconds)
    {
        // For example, with 2 seconds there must be nothing by 1.8 and exactly one "YouWin" line
        // by 2.2, so a second win inside that window also fails.
        Player.Wait(seconds - 0.2f);
        Assert.DoesNotContain("YouWin", Printed);
        Player.Wait(0.4f);
        Assert.Equal(1, Count("YouWin"));
    }

    protected static bool[] LevelButtons()
    {
        Transform levels = Find("Levels").transform;
        // Player builds ten buttons under Levels in child order, so index i is level i+1.
        return Enumerable.Range(0, 10).Select(i => levels.GetChild(i).GetComponent<Button>().interactable).ToArray();
    }
}

/// <summary>
/// One test for each thing the game does, from the main menu to the ads.
/// </summary>
public class GameFlowTests : GameTest
{
    [Fact]
    public void MainMenuForcesSoundOnAtFirstVisitAndKeepsItOffLater()
    {
        // Sound is stored as off, yet the first visit must turn it on.
        PlayerPrefs.SetInt("Sound", 0);
        Player.Start("MainMenu");
        AssertSound(true);

        // This is the same run and no longer a first visit, so the stored off must hold.
        PlayerPrefs.SetInt("Sound", 0);
        Player.Start("MainMenu");
        AssertSound(false);
    }

    [Fact]
    public void SoundButtonFlipsPrefVolumeMusicAndSprite()
    {
        Player.Start("MainMenu");
        // The first press turns the sound, which the first visit left on, to off.
        Script<MainMenu>().Sound_On_Off();
        AssertSound(false);
        Assert.Equal(0, AudioListener.volume);

        Script<MainMenu>().Sound_On_Off();
        AssertSound(true);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void PlayShowsLoadingThenModeSelectionAfterThreeSeconds()
    {
        Player.Start("MainMenu");
        Script<MainMenu>().Play();
        AssertLoadingThen("ModeSelection");
    }

    [Fact]
    public void MoreOpensCustomerServicePage()
    {
        Player.Start("MainMenu");
        Script<MainMenu>().More();
        // The page opened is the URL that Player.Start gave the new AdController.
        Assert.Equal("Page opened: " + AdController.instance.kefuUrl, LastLine);
    }

    [Fact]
    public void RateUsOpensPrivacyPolicyPage()
    {
        Player.Start("MainMenu");
        Script<MainMenu>().RateUs();
        Assert.Equal("Page opened: " + AdController.instance.yinsiUrl, LastLine);
    }

    [Fact]
    public void QuitQuitsTheApplication()
    {
        Player.Start("MainMenu");
        Script<MainMenu>().Quit();
        Assert.Equal("Application quits", LastLine);
    }

    [Fact]
    public void LevelSelectionLocksLevelsNotUnlockedShowsInterstitialAndStopsMusicWhenSoundIsOff()
    {
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefsXY.SetBool("level2", false);
        Player.Start("LevelSelection");
        // One more frame: the engine runs a coroutine or invoke no earlier than the frame after it
        // was set, so anything scheduled in Start runs now.
        Player.Wait(0.1f);
        Assert.Equal(new[] { true, true, false, false, false, false, false, false, false, false }, LevelButtons());
        Assert.Contains("BGSound: music stopped", Printed);
        Assert.Equal(1, Count("Ad shown"));
    }

    [Fact]
    public void ChosenLevelIsPlayedAfterLoading()
    {
        Player.Start("LevelSelection");
        Script<LevelSelection>().levelToLoad(3);
        Assert.Equal(3, GameManager.Instance.selected_Level);
        AssertLoadingThen("Level1");
        // Instantiate adds "(Clone)" to a copy's name, which tells the spawned level apart from
        // its inactive prefab.
        Assert.NotNull(Find("Level3(Clone)"));
    }

    [Fact]
    public void BackShowsLoadingThenModeSelection()
    {
        Player.Start("LevelSelection");
        Script<LevelSelection>().Back();
        AssertLoadingThen("ModeSelection");
    }

    [Fact]
    public void LevelStartSpawnsLevelPlacesPlayerAndShowsObjective()
    {
        PlayerPrefs.SetInt("Sound", 0);
        PlayLevel(2);
        Assert.NotNull(Find("Environment(Clone)"));
        Assert.NotNull(Find("Level2(Clone)"));
        Assert.NotNull(Find("Level2Information"));
        // Only the clone's PlayerPosition is active. Player places level n's at (n, 0, 10n), so
        // here it is at (2, 0, 20).
        Assert.Equal(Find("PlayerPosition").transform.position, Find("Player").transform.position);
        Assert.Equal("找到并打败暴徒", Find("ObjectiveText").GetComponent<Text>().text);
        // With sound stored as off, the music source is disabled rather than stopped.
        Assert.False(Find("BGSound").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void ObjectiveOkHidesPanelAndStartsTimer()
    {
        PlayLevel(1).ObjectivePanelOkBtn();
        Assert.Null(Find("ObjectivePanel"));
        Assert.True(Gameplay.timer);
    }

    [Fact]
    public void ClearingEnemiesWinsOnceAfterTwoSeconds()
    {
        PlayLevel(7);
        ClearEnemies();
        AssertWinAfter(2);
    }

    [Fact]
    public void WinUnlocksNextLevelShowsPanelFreezesTimeAndShowsInterstitial()
    {
        PlayLevel(5).Win();
        Assert.False(PlayerPrefsXY.GetBool("level6", true));
        AssertFrozenBehind("LevelSucessPanel");
        Assert.Equal("Ad shown", LastLine);
    }

    [Fact]
    public void Level3ClearedRevealsItemRunsCameraSixSecondsThenInformation()
    {
        PlayLevel(3);
        ClearEnemies();
        Player.Wait(0.1f);
        Assert.NotNull(Find("Item1"));
        Assert.Null(Find("Item2"));
        Assert.False(Find("UI").GetComponent<Canvas>().enabled);
        // 0.1 plus 5.8 seconds still show the camera; by 6.3 it is gone.
        Player.Wait(5.8f);
        Assert.NotNull(Find("Camera"));
        Player.Wait(0.4f);
        Assert.Null(Find("Camera"));
        AssertFrozenBehind("InformationPanel");
        Assert.DoesNotContain("YouWin", Printed);
    }

    [Fact]
    public void Level4IntroThenGirlDancesAndWinAfterFourSeconds()
    {
        PlayLevel(4);
        // Player builds levels 4, 6 and 9 with inactive enemies, and level 4 opens on its camera
        // instead of the objective.
        Assert.Null(Find("ObjectivePanel"));
        Assert.False(Find("MiniMapCanvas").GetComponent<Canvas>().enabled);
        Assert.NotNull(Find("Camera"));
        Assert.Null(Find("Enemy1"));
        Player.Wait(3.8f);
        Assert.NotNull(Find("Public"));
        Player.Wait(0.3f);
        Assert.Null(Find("Public"));
        AssertFrozenBehind("InformationPanel");
        Assert.NotNull(Find("Enemy2"));

        Script<Gameplay>().InformationPanelOkBtn();
        ClearEnemies();
        Player.Wait(0.1f);
        Assert.Contains("Girl: animation RunningDanceLoop", Printed);
        // 0.1 seconds have already passed since the clear, so "YouWin" must be absent at 3.8 and
        // printed once by 4.2.
        AssertWinAfter(3.9f);
    }

    [Fact]
    public void InformationOkHidesPanelBringsGuiBackAndRunsTime()
    {
        PlayLevel(9);
        // Level 9 also starts with inactive enemies; 3.3 seconds later Enemy1 must be active.
        Player.Wait(3.3f);
        Assert.NotNull(Find("Enemy1"));
        Script<Gameplay>().InformationPanelOkBtn();
        Assert.Null(Find("InformationPanel"));
        Assert.True(Find("UI").GetComponent<Canvas>().enabled);
        Assert.True(Find("MiniMapCanvas").GetComponent<Canvas>().enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LoseShowsFailedPanelFreezesTimeAndShowsInterstitial()
    {
        PlayLevel(1).Lose();
        AssertFrozenBehind("LevelFailedPanel");
        Assert.Equal("Ad shown", LastLine);
    }

    [Fact]
    public void PauseFreezesAndResumeRuns()
    {
        Gameplay gameplay = PlayLevel(1);
        gameplay.Pause();
        AssertFrozenBehind("PausePanel");
        gameplay.Resume();
        Assert.Null(Find("PausePanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameplayGoesToLevelSelectionWithTimeResetOrToMainMenu()
    {
        Gameplay gameplay = PlayLevel(1);
        gameplay.Pause();
        // Called while paused, it must restore a time scale of 1 before loading.
        gameplay.LevelSelection();
        Assert.Equal(1, Time.timeScale);
        // The load takes effect at the end of this frame, which builds LevelSelection and wakes
        // its script.
        Player.Wait(0.1f);
        Assert.NotNull(Script<LevelSelection>());

        PlayLevel(1).Menu();
        Player.Wait(0.1f);
        Assert.NotNull(Script<MainMenu>());
    }

    [Fact]
    public void MediationShowsAdOnEverySecondCallAndRewardedWithResult()
    {
        Player.Start("MainMenu");
        int[] shown = Enumerable.Range(0, 4).Select(i =>
        {
            // Counts after each of the four calls: the first and third print an ad, giving 1, 1,
            // 2, 2.
            Mediation.instance.ShowAd();
            return Count("Ad shown");
        }).ToArray();
        Assert.Equal(new[] { 1, 1, 2, 2 }, shown);

        Mediation.instance.ShowUnity();
        Assert.Equal(3, Count("Ad shown"));
        Mediation.instance.ShowUnityRewarded();
        Assert.Contains("Ad shown: rewardedVideo", Printed);
        Assert.Equal("Ad Finished. Rewarding player...", LastLine);
    }
}

/// <summary>
/// The rules that the game's flow rests on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void WinningLevelUnlocksExactlyTheNextOneInLevelSelection()
    {
        PlayLevel(1);
        ClearEnemies();
        // 2.5 seconds is past the two-second win.
        Player.Wait(2.5f);
        Script<Gameplay>().LevelSelection();
        Player.Wait(0.3f);
        Assert.Equal(new[] { true, true, false, false, false, false, false, false, false, false }, LevelButtons());
    }

    [Fact]
    public void Level6IntroThenCompanionCheersAndWinAfterFiveSeconds()
    {
        PlayLevel(6);
        Player.Wait(3.1f);
        Assert.Null(Find("Public"));
        Assert.NotNull(Find("Enemy1"));
        Script<Gameplay>().InformationPanelOkBtn();
        ClearEnemies();
        Player.Wait(0.1f);
        Assert.Contains("Companion: animation CheerJump", Printed);
        Assert.False(Find("UI").GetComponent<Canvas>().enabled);
        AssertWinAfter(4.9f);
    }

    [Fact]
    public void Level8IntroWaitsWhileTimeIsFrozenThenRevealsItemsAndAnimatesPublic()
    {
        PlayLevel(8);
        // At scale zero, Engine time stays still through these 100 frames, so nothing timed fires.
        Time.timeScale = 0;
        Player.Wait(10);
        Assert.Null(Find("Item1"));
        Time.timeScale = 1;
        Player.Wait(2.1f);
        Assert.NotNull(Find("Item1"));
        Assert.NotNull(Find("Item2"));
        Assert.Equal("Public: animation WalkInjuredRoot", LastLine);
        Player.Wait(3);
        Assert.Equal("Public: animation ZombieDie", LastLine);
        // After ZombieDie the Public object stays, unlike level 4's, and the information panel
        // freezes time.
        Player.Wait(2.1f);
        Assert.NotNull(Find("Public"));
        AssertFrozenBehind("InformationPanel");
    }
}
