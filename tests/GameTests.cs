/*
 * Each test builds a scene with Scenes.Open, sends commands through Program.Run by way of Play,
 * and checks captured standard output or the state of objects, GameManager and Preferences. Every
 * command is followed by one extra frame, and time runs at 60 frames a second. Timing tests
 * therefore put one wait just short of a deadline and the next just past it.
 */
using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Drives the example's scenes with its own commands. The engine's state is static, so each test
// starts afresh and the tests run one at a time.
public class GameTests
{
    readonly StringWriter screen = new StringWriter();

    public GameTests()
    {
        // PlayerPrefs, GameManager and timeScale outlive a test, and a test that ends paused or in
        // a level's instruction leaves timeScale at 0, so all are reset here.
        PlayerPrefs.DeleteAll();
        GameManager.Instance.GameStatus = null;
        GameManager.Instance.CurrentLevel = 1;
        GameManager.Instance.Objectives = 0;
        Time.timeScale = 1;
        Console.SetOut(screen);
    }

    static LevelManager Level => UnityEngine.Object.FindObjectOfType<LevelManager>();

    // Runs the commands and returns what the player saw meanwhile.
    string Play(params string[] commands)
    {
        // Clearing first keeps the scene's opening lines and earlier calls out of the result.
        screen.GetStringBuilder().Clear();
        foreach (string command in commands)
            Program.Run(command);
        return screen.ToString();
    }

    void Complete()
    {
        // Closes the instruction, puts the load in the goal and waits past the one-second
        // completion delay.
        Scenes.Open(2);
        Play("click LevelManager HideInstruction", "enter Goal Load", "wait 1.1");
    }

    //----------------------  Menu  ----------------//
    [Fact]
    public void MenuShowsTheBannerAndAdAndCountsTheVisit()
    {
        Scenes.Open(0);
        Assert.Contains("banner shown\nad 0 shown", screen.ToString());
        Assert.Equal(1, Preferences.Instance.RateUs);
    }

    /// <summary>
    /// Each row gives the stored visit count and isRate before the menu opens, then whether the
    /// RateUs panel is expected to be active.
    /// </summary>
    [Theory]
    [InlineData(0, 0, false)]
    [InlineData(7, 1, true)]
    [InlineData(8, 1, false)]
    [InlineData(8, 0, true)]
    public void RateUsPromptFollowsTheVisitCount(int visits, int isRate, bool shown)
    {
        Preferences.Instance.RateUs = visits;
        Preferences.Instance.isRate = isRate;
        Scenes.Open(0);
        Assert.Equal(shown, GameObject.Find("MainMenu").GetComponent<MainMenu>().RateUs.activeSelf);
    }

    [Fact]
    public void MenuPlaysQuitsAndOpensTheExitDialogOnBack()
    {
        Scenes.Open(0);
        // Escape stays held only for the frame after the command, and that frame must open the
        // dialog.
        Assert.Contains("ExitDialog shown", Play("key Escape"));
        Assert.Contains("quit", Play("click MainMenu Exit"));
        Assert.Contains("scene 1 loaded", Play("click MainMenu PlayBtn"));
    }

    [Fact]
    public void MenuOpensItsLinksAndMarksRating()
    {
        Scenes.Open(0);
        Assert.Contains("open https://example.com/more-games", Play("click MainMenu MoreFunBtn"));
        Assert.Contains("open market://details?id=com.example.lifter", Play("click MainMenu RateUsBtn"));
        Assert.Equal(1, Preferences.Instance.isRate);
        Play("click MainMenu RateLater");
        Assert.Equal(0, Preferences.Instance.isRate);
        Assert.Contains("open mailto:support@example.com?subject=Feeback&body=\n", Play("click MainMenu SendMail"));
    }

    [Fact]
    public void RemoveAdsIsUnpaidUntilTheStoreCompletesThePurchase()
    {
        Scenes.Open(0);
        // Buying only starts a purchase and restoring finds nothing, so the banner must stay.
        Assert.DoesNotContain("banner hidden", Play("click MainMenu RemoveAdsUp", "click MainMenu RestorePurchases"));
        StoreEvents.OnMarketPurchase(new PurchasableVirtualItem("coins"), "", null);
        Assert.Equal(0, Preferences.Instance.RemoveAds);

        screen.GetStringBuilder().Clear();
        // goods[0] is the remove-ads ID from Scenes.Menu; completing it must set the flag and hide
        // the banner at once.
        StoreEvents.OnMarketPurchase(SoomlaTest.goods[0], "", null);
        Assert.Equal(1, Preferences.Instance.RemoveAds);
        Assert.Contains("banner hidden", screen.ToString());

        // The saved flag carries into the level, where a completion must bring no scene-2 ad.
        Scenes.Open(2);
        Assert.DoesNotContain("ad 2", Play("click LevelManager PauseGame", "click LevelManager HideInstruction",
                                           "enter Goal Load", "wait 1.1"));
        Assert.True(Level.LevelComplete.activeSelf);
    }

    //----------------------  Level  ----------------//
    [Fact]
    public void LevelStartsAimedAtThePlayerWithTheInstructionFreezingTime()
    {
        // Levels is 0-based, so level 2 is index 1; that index is odd, so the level is untimed and
        // the Timer stays hidden.
        GameManager.Instance.CurrentLevel = 2;
        Scenes.Open(2);
        Level_Data data = Level.Levels[1];
        RCCCameraOrbit orbit = GameObject.Find("RCCMainCamera").GetComponent<RCCCameraOrbit>();
        Assert.False(Level.Timer.activeSelf);
        Assert.Equal(data.SpawnPoint.position, data.PlayerMain.transform.position);
        Assert.True(data.LevelObject.activeSelf && data.PlayerMain.activeSelf && data.playerControls.activeSelf);
        Assert.Same(data.PlayerMain, GameObject.Find("MiniMap").GetComponent<bl_MiniMap>().m_Target);
        Assert.True(orbit.enabled && orbit.target == data.PlayerMain.transform);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.Equal(data.Instruction, Level.InstructionText.text);
        Assert.True(Level.Instruction_Panel.activeSelf && AudioListener.pause && Time.timeScale == 0);

        Play("click LevelManager HideInstruction");
        Assert.True(!AudioListener.pause && Time.timeScale == 1);
    }

    [Fact]
    public void TimerCountsDownTurnsRedInTheLastFifteenSecondsAndFailsAtZero()
    {
        Scenes.Open(2);
        Text timer = Level.Timer_txt;
        Assert.True(Level.Timer.activeSelf);
        // HideInstruction's frame, 840 wait frames and the wait's extra frame make 842 frames,
        // about 14.03 s. That leaves under 76 of level 1's 90 s, expected as 01:15.
        Play("click LevelManager HideInstruction", "wait 14");
        Assert.Equal("01:15", timer.text);
        Play("wait 60");
        // Another 3601 frames bring play to about 74.05 s, leaving just under 16, still outside
        // the last fifteen.
        Assert.False(Level.CoundDownSFX.activeSelf || timer.color.Equals(Color.red));
        Play("wait 1");
        // 61 more frames leave about 14.9 s, inside the last fifteen.
        Assert.True(Level.CoundDownSFX.activeSelf && timer.color.Equals(Color.red));
        Play("wait 15.5");
        Assert.True(Level.LevelFailed.activeSelf);
        Assert.DoesNotContain("ad 2", Play("click LevelManager ResumeGame", "wait 1"));
    }

    [Fact]
    public void HookJoinsTheLoadLetsGoAndRejoinsAfterFiveSeconds()
    {
        Scenes.Open(2);
        GameObject load = GameObject.Find("Load");
        Rigidbody hook = GameObject.Find("Hook").GetComponent<Rigidbody>();
        Play("click LevelManager HideInstruction", "hit Hook Load");
        Assert.Same(hook, load.GetComponent<CharacterJoint>().connectedBody);
        // Detach with true must remove the load's joint at once.
        Play("click Hook Detach true");
        Assert.False(load.GetComponent<CharacterJoint>());
        // Detach false's frame, 294 wait frames and one more make 296 frames, 4.93 s, still short
        // of five seconds.
        Play("click Hook Detach false", "wait 4.9");
        Assert.False(load.GetComponent<CharacterJoint>());
        Play("wait 0.2");
        Assert.Same(hook, load.GetComponent<CharacterJoint>().connectedBody);
    }

    [Fact]
    public void LifterStaysWithinItsBoundsHoldsAtHalfAndStopsOnRelease()
    {
        Scenes.Open(2);
        Transform hook = GameObject.Find("Hook").transform;
        Play("click LevelManager HideInstruction", "slide PlayerControls 1", "wait 6");
        // At full slider, the hook is expected to stop near 10 however long it runs.
        Assert.InRange(hook.localPosition.y, 10, 10.04f);
        Play("slide PlayerControls 0", "wait 6");
        Assert.InRange(hook.localPosition.y, 0.36f, 0.4f);
        Play("slide PlayerControls 0.5", "wait 1");
        Assert.InRange(hook.localPosition.y, 0.36f, 0.4f);

        // ObjectResseter false is expected to halt the hook at once and set the slider back to
        // 0.5.
        Play("slide PlayerControls 1", "click PlayerMain ObjectResseter false");
        float released = hook.localPosition.y;
        Play("wait 1");
        Assert.Equal(released, hook.localPosition.y);
        Assert.Equal(0.5f, GameObject.Find("PlayerControls").GetComponent<Slider>().value);
    }

    [Fact]
    public void LoadAtTheGoalCompletesTheLevelAfterASecondAndUnlocksTheNext()
    {
        Scenes.Open(2);
        // The hit's frame, 54 wait frames and one more make 56 frames, 0.93 s, short of the
        // one-second delay.
        string seen = Play("click LevelManager HideInstruction", "hit Goal Load", "wait 0.9");
        Assert.False(Level.LevelComplete.activeSelf);
        Assert.False(GameObject.Find("Load").GetComponent<bl_MiniMapItem>());
        // Thirteen more frames reach 1.15 s. seen gathers both calls' output, so the ad may show
        // in either.
        seen += Play("wait 0.2");
        Assert.True(Level.LevelComplete.activeSelf);
        Assert.Equal(2, Preferences.Instance.Level);
        Assert.Contains("ad 2 shown", seen);
    }

    [Theory]
    [InlineData("enter")]
    [InlineData("hit")]
    public void AnObjectiveCountsOnce(string contact)
    {
        Scenes.Open(2);
        Play(contact + " Goal Load", contact + " Goal Load");
        // Objectives starts at 1 for the level, so two contacts with the same load must bring it
        // to 0 once, not below.
        Assert.Equal(0, GameManager.Instance.Objectives);
    }

    [Theory]
    [InlineData("Floor")]
    [InlineData("Water")]
    public void TouchingFloorOrWaterFailsTheLevel(string ground)
    {
        Scenes.Open(2);
        // Counting the commands' own frames, no failure is expected 11 frames (0.18 s) after the
        // touch, but one is expected by 18 frames (0.30 s).
        Play("click LevelManager HideInstruction", "hit Load " + ground, "wait 0.15");
        Assert.False(Level.LevelFailed.activeSelf);
        Play("wait 0.1");
        Assert.True(Level.LevelFailed.activeSelf);
    }

    [Fact]
    public void FailureWinsOverCompletion()
    {
        // In the same check, the completion never starts.
        Scenes.Open(2);
        // Floor contact and goal entry both come before the same frame, so one check sees both.
        Play("click LevelManager HideInstruction", "hit Load Floor", "enter Goal Load", "wait 1.1");
        Assert.True(Level.LevelFailed.activeSelf);
        Assert.False(Level.LevelCompleteSFX.activeSelf);

        // During the completion's delay, the failed panel shows instead.
        Scenes.Open(2);
        // Here the goal comes first, and the floor is touched 56 frames later, during the
        // completion's delay.
        Play("click LevelManager HideInstruction", "enter Goal Load", "wait 0.9", "hit Load Floor", "wait 0.5");
        Assert.True(Level.LevelFailed.activeSelf);
        Assert.False(Level.LevelComplete.activeSelf);
    }

    [Fact]
    public void PauseFreezesTheGameAndTheResultWaitsUntilResume()
    {
        Scenes.Open(2);
        // While paused, wait 2 adds no scaled time, so the completion delay cannot end.
        Assert.Contains("ad 2 shown", Play("click LevelManager HideInstruction", "enter Goal Load", "click LevelManager PauseGame", "wait 2"));
        Assert.True(Time.timeScale == 0 && AudioListener.pause);
        Assert.False(Level.LevelComplete.activeSelf);

        Play("click LevelManager ResumeGame");
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
        Play("wait 1.1");
        Assert.True(Level.LevelComplete.activeSelf);
    }

    [Fact]
    public void OnlyTheFurthestLevelUnlocksAndTheLastEndsTheGame()
    {
        Preferences.Instance.Level = 3;
        GameManager.Instance.CurrentLevel = 2;
        // Level 3 is already unlocked, so completing level 2 must leave Level at 3.
        Complete();
        Assert.Equal(3, Preferences.Instance.Level);

        // Level 4 is the last of the four entries, so completing it must show the final panel
        // instead.
        Preferences.Instance.Level = GameManager.Instance.CurrentLevel = 4;
        Complete();
        Assert.True(Level.FinalComplete.activeSelf && !Level.LevelComplete.activeSelf);
        Assert.Equal(4, Preferences.Instance.Level);
        Assert.False(GameObject.Find("RCCMainCamera").GetComponent<RCCCameraOrbit>().enabled);
        // NextLevel after the last level must load no scene and must keep CurrentLevel at 4.
        Assert.DoesNotContain("scene", Play("click LevelManager NextLevel"));
        Assert.Equal(4, GameManager.Instance.CurrentLevel);
    }

    [Fact]
    public void LevelButtonsRetryGoOnAndLeave()
    {
        Scenes.Open(2);
        Assert.Contains("GameExit shown", Play("key Escape"));
        Assert.Contains("scene 2 loaded", Play("click LevelManager RetryLevel"));
        // RetryLevel keeps CurrentLevel at 1; NextLevel then raises it to 2 and reloads the same
        // scene.
        Assert.Equal(1, GameManager.Instance.CurrentLevel);
        Assert.Contains("scene 2 loaded", Play("click LevelManager NextLevel"));
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.Contains("quit", Play("click LevelManager ExitGame"));
        Assert.Contains("scene 0 loaded", Play("click LevelManager MainMenu"));
    }
}
