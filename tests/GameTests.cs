/*
 * Drives the game through its scenes the way a player would, and checks what each action leaves
 * behind: console output, stored PlayerPrefs values, UI state and the active scene. Frames advance
 * only when a test calls PlayerLoop.step, through the step, wait and load helpers, so every
 * assertion sits after just enough steps for the reaction it checks. Taps reach components by
 * object name through SendMessage, and the player is moved by setting its position directly. All
 * of that state is static, so the constructor resets it before every test and the assembly
 * attribute keeps tests from running side by side.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each part of the game, played through the example's scenes as a player would, then the rules
/// those parts rest on. The stand-ins hold static state, so each test resets them first.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Captures everything the game writes to the console. xUnit builds a new instance for each
    /// test, so shown and count only ever see the current test's output.
    /// </summary>
    readonly StringWriter screen = new StringWriter();

    public GameTests()
    {
        // Runs first in the constructor because every other line here sets one piece of static
        // state on top of the freshly reset loop.
        PlayerLoop.reset();
        // Scene loads in every test rely on this hook to build scene contents from Scenes.build.
        PlayerLoop.buildScene = Scenes.build;
        MNPopup.open.Clear();
        // Defaults to a finished view, so the rewarded test's first show pays out and only a test
        // that sets Skipped sees otherwise.
        Advertisement.result = ShowResult.Finished;
        // Purchases stay unpaid unless a test turns this on, which is why the first remove-ads tap
        // in the purchase test changes nothing.
        Billing.answerPaidInTest(false);
        // With no device user id the first Facebook login is expected to fail, and the Facebook
        // test sets an id before its second try.
        FB.deviceUserId = null;
        FB.IsLoggedIn = false;
        // Must come after the other resets and before any game code runs, or early output would
        // miss the captured screen.
        Console.SetOut(screen);
    }

    /// <summary>
    /// A property rather than a cached field, so each read picks up the handler of whatever menu
    /// scene is loaded now.
    /// </summary>
    static MainMenuScriptHandler menu => MainMenuScriptHandler.mmsh;
    static GameplayScript_Handler gsh => GameplayScript_Handler.gsh;
    static int scene => SceneManager.GetActiveScene().buildIndex;
    string shown => screen.ToString();
    /// <summary>
    /// Counts non-overlapping occurrences: "a x b x" split on "x" gives three pieces, so the count
    /// is 2.
    /// </summary>
    int count(string text) => shown.Split(text).Length - 1;

    static void step(int steps = 1)
    {
        // A count of zero or less runs no frames.
        for (int i = 0; i < steps; i++) PlayerLoop.step();
    }

    /// <summary>
    /// Rounds up, so at least the requested time passes: with a step time of 0.5, wait(1.2f) runs
    /// Math.Ceiling(2.4) = 3 steps.
    /// </summary>
    static void wait(float seconds) => step((int)Math.Ceiling(seconds / PlayerLoop.stepTime));

    static void load(int index)
    {
        SceneManager.LoadScene(index);
        // Assertions made right after load, such as the loading image and menu music, rely on
        // these two steps having run.
        step(2);
    }

    /* The menu, past its loading screen */
    static void startMenu()
    {
        load(0);
        // The startup test shows the loading image still up right after load and gone after this
        // wait.
        wait(2.1f);
    }

    static void tap(string target, string method, object arg = null)
    {
        // The argument defaults to null. An unknown name makes Find return null and the call
        // throw.
        GameObject.Find(target).SendMessage(method, arg);
        // One frame passes so reactions to the message are visible to the next assertion.
        step();
    }

    static void escape()
    {
        // The game only sees the key during the step that follows, and three escapes in a row each
        // take effect in the exit test.
        PlayerLoop.keysDown.Add(KeyCode.Escape);
        step();
    }

    static void move(float z)
    {
        // Only z changes, with x and y held at 0. The scenes' tests use z 0 for the start, 10 for
        // the laser, 20 for the camera and 30 for the exit.
        GameObject.Find("Player").transform.position = new Vector3(0, 0, z);
        step();
    }

    static void country(string name)
    {
        Input.location.country = name;
        // Location status is left as it is; a test that wants a failed lookup sets it separately.
        Input.location.isEnabledByUser = true;
    }

    [Fact]
    public void startBringsUpTheMenuWithAdsMusicAndFirstCoins()
    {
        load(0);
        Assert.True(menu.loadingImage.activeSelf);
        // Menu music is expected at 0.35 volume as soon as the menu loads.
        Assert.Equal(0.35f, SoundManager._SoundManager.musicSource.volume);
        Assert.Contains("[musicSource] plays mainMenuMusic", shown);
        Assert.Contains("AdMob interstitial loaded", shown);
        Assert.True(Advertisement.IsReady());
        wait(2.1f);
        Assert.False(menu.loadingImage.activeSelf);
        Assert.Equal("100", menu.coinsText[0].text);
        Assert.Equal("100", menu.goldBarText[0].text);
        // Reloading the menu keeps 100 coins, so the first-run grant is not repeated.
        startMenu();
        Assert.Equal("100", menu.coinsText[0].text);
    }

    [Fact]
    public void euCountryAsksForConsentUntilAccepted()
    {
        country("DE");
        load(0);
        Assert.Contains("Analytics EU-Country: DE", shown);
        // An EU country is expected to open exactly one consent dialog on load.
        Assert.Single(MNPopup.open);
        tap("AdsManager", "OnApplicationFocus", false);
        // Losing focus while the dialog is open must not stack a second one.
        Assert.Single(MNPopup.open);
        Assert.True(MNPopup.tap("Terms and Conditions"));
        Assert.Contains("OpenURL https://example.com/privacy/3", shown);
        // Ok is tapped only after this focus event, so the test relies on the event bringing the
        // dialog back after the terms button.
        tap("AdsManager", "OnApplicationFocus", false);
        Assert.True(MNPopup.tap("Ok"));
        Assert.Equal(1, PlayerPrefs.GetInt("TC_Consent"));
        tap("AdsManager", "OnApplicationFocus", false);
        load(0);
        Assert.Empty(MNPopup.open);
    }

    [Fact]
    public void consentBranchesForNonEuUnknownAndDisabledLocation()
    {
        country("US");
        load(0);
        // Outside the EU no dialog opens and consent is stored as 1 straight away.
        Assert.Empty(MNPopup.open);
        Assert.Equal(1, PlayerPrefs.GetInt("TC_Consent"));
        PlayerPrefs.DeleteKey("TC_Consent");
        // A failed location lookup must fall back to asking for consent, which the tap on the
        // terms button proves.
        Input.location.status = LocationServiceStatus.Failed;
        tap("AdsManager", "OnApplicationFocus", false);
        Assert.Contains("Analytics Country: Unable to fetch Country", shown);
        Assert.True(MNPopup.tap("Terms and Conditions"));
        // With location disabled by the user, a focus event is expected to open no dialog.
        Input.location.isEnabledByUser = false;
        tap("AdsManager", "OnApplicationFocus", false);
        Assert.Empty(MNPopup.open);
    }

    [Fact]
    public void interstitialShowsOnReturnFromALevelAndOnOpeningSettings()
    {
        PlayerPrefs.SetInt("ComingFromGP", 1);
        startMenu();
        Assert.Equal(1, count("AdMob interstitial shown"));
        // GetInt defaults to 1 here, so the assertion only passes if the flag was stored back as
        // 0, not deleted.
        Assert.Equal(0, PlayerPrefs.GetInt("ComingFromGP", 1));
        tap("MainMenu", "settingsDialougStatus", true);
        tap("MainMenu", "settingsDialougStatus", false);
        // Opening and closing settings together add exactly one more interstitial.
        Assert.Equal(2, count("AdMob interstitial shown"));
    }

    [Fact]
    public void interstitialFallsBackToUnityAdsAndStaysAwayOfflineOrWhenRemoved()
    {
        // Uses a single step instead of load so the AdMob interstitial id can be emptied, and the
        // network taken away, before the second step.
        SceneManager.LoadScene(0);
        step();
        GameObject.Find("AdsManager").GetComponent<AdsManager>().adMobInterstitialAdIdAnd = "";
        Application.internetReachability = NetworkReachability.NotReachable;
        step();
        AdsManager.adsManager.showAd();
        // Offline, showAd shows nothing even with no AdMob ad to try.
        Assert.DoesNotContain("Unity Ads video shown", shown);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AdsManager.adsManager.showAd();
        Assert.Equal(1, count("Unity Ads video shown"));
        AdsManager.adsManager.removeAds();
        AdsManager.adsManager.showAd();
        // After removeAds, showAd adds no further video.
        Assert.Equal(1, count("Unity Ads video shown"));
    }

    [Fact]
    public void rewardedVideoRewardsOnlyAFinishedView()
    {
        int rewards = 0;
        AdsManager.onRewardedVideoViewedSuccessfull reward = () => rewards++;
        // The event is static and outlives this test, so the finally block removes the handler
        // even when an assertion fails.
        AdsManager.rewardedCompleted += reward;
        try
        {
            load(0);
            tap("AdsManager", "showUnityRewardedAd");
            Assert.Equal(1, rewards);
            Advertisement.result = ShowResult.Skipped;
            tap("AdsManager", "showUnityRewardedAd");
            // A skipped view leaves the reward count at 1 and logs the skip instead.
            Assert.Equal(1, rewards);
            Assert.Contains("Video was skipped", shown);
        }
        finally
        {
            AdsManager.rewardedCompleted -= reward;
        }
    }

    [Fact]
    public void facebookLoginInviteShareEventsAndInterstitial()
    {
        load(0);
        tap("AdsManager", "loginFb");
        // With no device user id, login is expected to log a failure.
        Assert.Contains("Login Failed", shown);
        FB.deviceUserId = "1001";
        tap("AdsManager", "loginFb");
        // Once an id is available, the next login stores it as the user id.
        Assert.Equal("1001", AdsManager.adsManager.userID);
        tap("AdsManager", "Invite");
        Assert.Contains("FB app request Check this super game!", shown);
        tap("AdsManager", "appInvite");
        Assert.Contains("Invited was shared sucessfully", shown);
        tap("AdsManager", "shareAchivementOnFB", "Gold");
        Assert.Contains("I have unlocked Gold achivement", shown);
        Assert.Contains("Sucessfully shared", shown);
        AdsManager.adsManager.recordFBLogs("fb_mobile_purchase", "Test");
        Assert.Contains("FB event fb_mobile_purchase [fb_description, Test]", shown);
        tap("AdsManager", "showFacebookInterstitial");
        // The first call is expected to show nothing and the second to show the ad.
        Assert.DoesNotContain("Audience Network interstitial shown", shown);
        tap("AdsManager", "showFacebookInterstitial");
        Assert.Contains("Audience Network interstitial shown", shown);
    }

    [Fact]
    public void analyticsRecordsBothFormsOnlyOnline()
    {
        load(0);
        // Both forms are checked: a bare event name, and a name with one key and a value.
        AdsManager.adsManager.recordUnityLogs("Level Started");
        AdsManager.adsManager.recordUnityLogs("Level", "Coins", 40);
        Assert.Contains("Analytics Level Started", shown);
        Assert.Contains("Analytics Level [Coins, 40]", shown);
        Application.internetReachability = NetworkReachability.NotReachable;
        AdsManager.adsManager.recordUnityLogs("Offline Event");
        // Offline, the event reaches no output at all.
        Assert.DoesNotContain("Offline Event", shown);
    }

    [Fact]
    public void escapeGoesBackFromLevelSelectionAndAsksBeforeExit()
    {
        startMenu();
        tap("MainMenu", "showLevelSelection");
        escape();
        // From level selection, escape returns to the main menu without asking anything.
        Assert.False(menu.levelSelection.activeSelf);
        Assert.True(menu.mainMenu.activeSelf);
        Assert.Empty(MNPopup.open);
        escape();
        Assert.True(MNPopup.tap("No"));
        // Answering No keeps the game running, and a later escape asks again.
        Assert.False(PlayerLoop.ended);
        escape();
        Assert.True(MNPopup.tap("Yes"));
        Assert.True(PlayerLoop.ended);
    }

    [Fact]
    public void rateUsOpensTheStorePage()
    {
        load(0);
        tap("MainMenu", "rateUsApp");
        Assert.True(MNPopup.tap("Yes"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.nightcontracts", shown);
    }

    [Fact]
    public void linksOpenTheAccountsPagesAndTheGamesPages()
    {
        // A non-EU country keeps the consent dialog out of the way, as the consent test shows, so
        // only the four links are exercised.
        country("US");
        load(0);
        tap("MainMenu", "moreAppsButtonClicked");
        tap("MainMenu", "showPP");
        tap("MainMenu", "facebookLink");
        tap("MainMenu", "gPlusLink");
        Assert.Contains("OpenURL https://example.com/more-apps/2", shown);
        Assert.Contains("OpenURL https://example.com/privacy/3", shown);
        Assert.Contains("OpenURL https://facebook.example.com/nightcontracts", shown);
        Assert.Contains("OpenURL https://plus.example.com/nightcontracts", shown);
    }

    [Fact]
    public void contractSelectionOpensBrowsesAndGoesBack()
    {
        startMenu();
        tap("MainMenu", "showLevelSelection");
        Assert.True(menu.levelSelection.activeSelf);
        // On a fresh save the contracts button is not interactable.
        Assert.False(menu.Contracts.interactable);
        tap("Arrows", "rightLeftSelectionHandler", true);
        Assert.Equal("Contract 2", menu.contractNumber.text);
        Assert.Equal("Total Reward: 5000", menu.currentReward.text);
        Assert.Equal("Minimum Time: 3:30", menu.contractMinTime.text);
        Assert.Equal("contract2", menu.contractImage.sprite.name);
        // Descriptions are indexed from zero, so index 1 belongs to Contract 2.
        Assert.Equal(menu.levelDiscription[1], menu.levelDiscriptionCustom.text);
        tap("MainMenu", "backFromLevelSelection");
        Assert.False(menu.levelSelection.activeSelf);
        Assert.True(menu.mainMenu.activeSelf);
    }

    [Fact]
    public void arrowsHideAtTheEndsAndNextShowsOnlyForUnlockedContracts()
    {
        PlayerPrefs.SetInt("requiresTraining", 1);
        // One unlocked level makes contract indexes 0 and 1 playable, going by the next button
        // checks below.
        PlayerPrefs.SetInt("TotalLevelsUnlocked", 1);
        startMenu();
        tap("MainMenu", "showLevelSelection");
        Assert.True(menu.Contracts.interactable);
        Assert.False(menu.leftButton.activeSelf);
        Assert.True(menu.nextButton.activeSelf);
        tap("Arrows", "rightLeftSelectionHandler", true);
        Assert.True(menu.leftButton.activeSelf);
        Assert.True(menu.nextButton.activeSelf);
        tap("Arrows", "rightLeftSelectionHandler", true);
        // Index 2, Contract 3, is past the unlocked range, so next hides.
        Assert.False(menu.nextButton.activeSelf);
        // Seven more taps move from index 2 to index 9, the last contract.
        for (int i = 2; i < 9; i++) tap("Arrows", "rightLeftSelectionHandler", true);
        Assert.Equal("Contract 10", menu.contractNumber.text);
        Assert.False(menu.rightButton.activeSelf);
        tap("Arrows", "rightLeftSelectionHandler", false);
        Assert.True(menu.rightButton.activeSelf);
    }

    [Fact]
    public void startingAContractStoresItAndLoadsScene1()
    {
        startMenu();
        tap("MainMenu", "showLevelSelection");
        tap("Arrows", "rightLeftSelectionHandler", true);
        tap("MainMenu", "startContract");
        // One right tap selects index 1, which is stored as the selected level.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal(1, scene);
        Assert.NotNull(GameObject.Find("Laser"));
    }

    [Fact]
    public void trainingsAreBoughtWithCoinsAndStartScene2()
    {
        startMenu();
        tap("MainMenu", "initTraining");
        Assert.True(menu.lockPickButton.interactable);
        Assert.False(menu.safeButton.interactable);
        tap("MainMenu", "trainingLockPickEvent", 0);
        // Lock picking costs 50 with argument 0: 100 coins drop to 50.
        Assert.Equal("50", menu.coinsText[0].text);
        tap("MainMenu", "trainingLockPickEvent", 1);
        // Argument 1 charges nothing.
        Assert.Equal(50, StoreScriptHandler.storeScript.getTotalEarnedCoins());
        tap("MainMenu", "callTraining", 1);
        // The training scene is expected to be active within half a second of the call.
        wait(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal(2, scene);
    }

    [Fact]
    public void trainingsTakeTheirOwnCostsAndAllOpenAfterTheFirst()
    {
        PlayerPrefs.SetInt("requiresTraining", 1);
        startMenu();
        tap("MainMenu", "initTraining");
        Assert.True(menu.safeButton.interactable && menu.cameraButton.interactable && menu.laserButton.interactable);
        tap("MainMenu", "trainingEvadeCameraEvent", 0);
        // Evading the camera costs 80: 100 drops to 20.
        Assert.Equal(20, StoreScriptHandler.storeScript.getTotalEarnedCoins());
        StoreScriptHandler.storeScript.setTotalEarnedCoins(1000);
        tap("MainMenu", "trainingLaserLightEvent", 0);
        tap("MainMenu", "trainingSafeCameraEvent", 0);
        // Laser and safe training together cost 130: 1000 drops to 870.
        Assert.Equal("870", menu.coinsText[0].text);
        StoreScriptHandler.storeScript.setTotalEarnedCoins(55);
        tap("MainMenu", "trainingEvadeCameraEvent", 0);
        tap("MainMenu", "trainingLaserLightEvent", 0);
        tap("MainMenu", "trainingSafeCameraEvent", 0);
        // At 55 coins none of the three trainings is charged.
        Assert.Equal(55, StoreScriptHandler.storeScript.getTotalEarnedCoins());
    }

    [Fact]
    public void purchasesRemoveAdsAndUnlockLevelsOnlyWhenPaid()
    {
        startMenu();
        tap("MainMenu", "removeAds");
        // Unpaid, the remove-ads button stays up and ads stay on.
        Assert.True(menu.removeAdsButton.activeSelf);
        Assert.False(AdsManager.adsManager.areAdsRemoved());
        Billing.answerPaidInTest(true);
        tap("MainMenu", "removeAds");
        tap("MainMenu", "unlockLevels");
        Assert.True(AdsManager.adsManager.areAdsRemoved());
        // A paid unlock stores 9 unlocked levels.
        Assert.Equal(9, PlayerPrefs.GetInt("TotalLevelsUnlocked"));
        startMenu();
        // After a reload the menu hides both bought options.
        Assert.False(menu.removeAdsButton.activeSelf);
        Assert.False(menu.unlockAllButton.activeSelf);
    }

    [Fact]
    public void settingsDialogAndSoundAndMusicToggles()
    {
        startMenu();
        tap("MainMenu", "settingsDialougStatus", true);
        Assert.True(menu.settingsDialoug.activeSelf);
        tap("MainMenu", "settingsDialougStatus", false);
        Assert.False(menu.settingsDialoug.activeSelf);
        tap("MainMenu", "SoundToggle");
        Assert.Equal(0, SoundManager._SoundManager.sfxSource.volume);
        Assert.Equal(menu.SoundOff, menu.soundButton.sprite);
        tap("MainMenu", "SoundToggle");
        Assert.Equal(1, SoundManager._SoundManager.sfxSource.volume);
        tap("MainMenu", "musicToggle");
        // Music off mutes the whole listener, not just the music source.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(menu.musicOff, menu.musicButton.sprite);
        load(0);
        // Reloading the menu brings the listener back to full volume.
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void laserSweepsAndFailsThePlayerOnce()
    {
        load(1);
        var light = GameObject.Find("Laser").GetComponent<LaserDetectionHandller>().laserLight;
        wait(0.5f);
        var first = light.position.x;
        wait(0.5f);
        Assert.True(light.position.x > first);
        wait(0.5f);
        // The beam is expected to be heading back below x = 4 by 1.5 seconds in.
        Assert.True(light.position.x < 4);
        move(10);
        step(3);
        Assert.Equal("YOU TRIGGERED THE SILENT ALARM.", gsh.levelFailReason.text);
        Assert.True(gsh.levelFailDialog.activeSelf);
        // The player stays in the beam for several steps, yet the alarm is reported once.
        Assert.Equal(1, count("SILENT ALARM"));
    }

    [Fact]
    public void securityCameraSweepsPausesAndCatchesThePlayer()
    {
        load(1);
        var camera = GameObject.Find("SecurityCamera").GetComponent<SimpleCameraRotationHandler>();
        wait(1.6f);
        // At 1.6 and 2.9 seconds the camera is expected to sit at its starting rotation, and at
        // 4.1 seconds to have turned away.
        Assert.True(camera.cameraPoint.rotation == camera.rotationFromPoint.rotation);
        wait(1.3f);
        Assert.True(camera.cameraPoint.rotation == camera.rotationFromPoint.rotation);
        wait(1.2f);
        Assert.False(camera.cameraPoint.rotation == camera.rotationFromPoint.rotation);
        move(20);
        // Being seen turns the cone red as well as failing the level.
        Assert.Equal(Color.red, camera.coneMeshRenderer.material.color);
        Assert.StartsWith("YOU GOT CAUGHT BY THE CAMERA", gsh.levelFailReason.text);
        Assert.True(gsh.levelFailDialog.activeSelf);
    }

    [Fact]
    public void triggerZonesReachTheirEventsOnlyForThePlayer()
    {
        load(1);
        var exit = GameObject.Find("Exit").GetComponent<SimpleTriggerEvents>();
        int stays = 0, exits = 0;
        exit.triggerStayEvent.AddListener(() => stays++);
        exit.triggerExitEvent.AddListener(() => exits++);
        var crate = new GameObject("Crate");
        crate.AddComponent<BoxCollider>();
        crate.transform.position = new Vector3(0, 0, 30);
        step(3);
        // A plain collider at the exit adds no stay events and does not complete the level.
        Assert.Equal(0, stays);
        Assert.False(gsh.levelCompleteDialog.activeSelf);
        move(30);
        Assert.True(gsh.levelCompleteDialog.activeSelf);
        step(2);
        // After the move and two more steps, two stays are expected.
        Assert.Equal(2, stays);
        move(0);
        Assert.Equal(1, exits);
    }

    [Fact]
    public void completedContractStoresProgressAndReturnsToTheMenu()
    {
        PlayerPrefs.SetInt("SelectedLevel", 2);
        load(1);
        move(30);
        Assert.True(gsh.levelCompleteDialog.activeSelf);
        // Completing selected level 2 stores 3 unlocked levels, one past the selection.
        Assert.Equal(3, PlayerPrefs.GetInt("TotalLevelsUnlocked"));
        wait(3.1f);
        Assert.Equal(0, scene);
        // This flag is what makes the menu show an interstitial on return.
        Assert.Equal(1, PlayerPrefs.GetInt("ComingFromGP"));
    }

    [Fact]
    public void levelEndStoresOnlyWhatTheLevelEarned()
    {
        load(2);
        move(30);
        // Finishing the training scene sets requiresTraining but unlocks no contract.
        Assert.Equal(1, PlayerPrefs.GetInt("requiresTraining"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalLevelsUnlocked"));
        load(1);
        move(10);
        move(30);
        // The laser fails the player at z 10 first, so reaching the exit afterwards completes
        // nothing.
        Assert.False(gsh.levelCompleteDialog.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalLevelsUnlocked"));
        PlayerPrefs.SetInt("TotalLevelsUnlocked", 5);
        load(1);
        move(30);
        // A finish that would unlock fewer levels than already stored leaves the stored 5.
        Assert.Equal(5, PlayerPrefs.GetInt("TotalLevelsUnlocked"));
    }

    [Fact]
    public void quittingClearsRetryAndLogs()
    {
        load(0);
        PlayerPrefs.SetInt("retry", 1);
        Application.Quit();
        // A default of -1 shows the key was deleted, not set to 0.
        Assert.Equal(-1, PlayerPrefs.GetInt("retry", -1));
        Assert.Contains("Analytics User left the game", shown);
        Assert.True(PlayerLoop.ended);
    }
}
