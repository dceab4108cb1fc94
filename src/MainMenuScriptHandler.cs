/*
 * Runs the main menu. On start it resets time and audio, shows a loading image for a set time, and
 * then refreshes the coin displays from the store. The level-selection panel shows one contract at
 * a time: the arrow handlers change currentSelectedLevel and call showCurrentContract, which fills
 * in the text and picture through selectRightLeftLevel and enables the next button only for
 * unlocked levels. Training purchases take coins through the store. In-app purchases for removing
 * ads and unlocking levels are started here and completed in the purchase-success handler.
 * Progress, the selected level and audio choices are kept in PlayerPrefs, and the static mmsh lets
 * other scripts reach this menu.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScriptHandler : MonoBehaviour
{
    /// <summary>
    /// Both flags start true on every menu load and are flipped by the toggle methods. They are not
    /// read back from PlayerPrefs.
    /// </summary>
    private bool soundState = true;
    private bool musicState = true;

    [Header ("Loading Screen")]
    /* For Loading Images */
    public GameObject loadingImage;
    public float loadingDelayTime;

    [Header ("Main Menu Stuff")]
    /* For Mainmenu Stuff */
    public GameObject mainMenu;
    public GameObject settingsDialoug;
    public GameObject removeAdsButton;
    public GameObject unlockAllButton;
    public Image soundButton;
    public Sprite soundOn, SoundOff;

    [Header ("Level Selection Stuff")]
    /* Level Selection UI */
    public GameObject levelSelection;
    /// <summary>
    /// Together with inSelectionScene, this decides what Escape does in Update.
    /// </summary>
    private bool inLevelSelection;

    /* All Of the Levels */
    public GameObject[] Levels;
    /// <summary>
    /// Highest level index the player may start, reloaded from the TotalLevelsUnlocked pref in
    /// initLevelSelection. For example, a value of 2 lets levels 0 to 2 be started.
    /// </summary>
    [SerializeField] private int totalLevelsUnlocked;
    public GameObject mainLevels;
    public GameObject noviceLevelObject, intermediateLevelObject, expertLevelObject, leaderLevelObject, masterLevelObject;
    /***************/
    public GameObject noviceLevels, intermediateLevels, expertLevels, leaderLevels, masterLevels;
    /***************/
    public Text contractNumber, contractXp, contractMinTime, contractMaxTime, currentReward, levelDiscriptionCustom;
    /// <summary>
    /// Indexed by level index 0 to 9 through showCurrentContract, so this array and
    /// levelDiscription need at least ten entries.
    /// </summary>
    public Sprite[] currentLevels;
    public Image contractImage;
    public String[] levelDiscription;

    /**************/
    public int currentSelectedLevel;
    /// <summary>
    /// The arrows are shown or hidden according to currentSelectedLevel, and nextButton according
    /// to whether that level is unlocked.
    /// </summary>
    public GameObject nextButton, leftButton, rightButton;

    public int contractLengths;

    [Header ("Player Selection Stuff")]
    /* Character Selection UI */
    public GameObject selectionScene;
    private bool inSelectionScene;

    [Header ("Text Fields to Display User Coins")]
    /* Public Texts for User Coins */
    public Text[] coinsText;
    public Text[] goldBarText;

    /* Clear Saved Data */
    [Header ("Clear Saved Prefs - Usable only on Editor")]
    public bool clearData;

    /* Main Menu Instance */
    public static MainMenuScriptHandler mmsh;

    public Button lockPickButton, safeButton, cameraButton, laserButton;
    public GameObject handTrainingLSSButton;
    public GameObject handTrainingButton;
    public Button Contracts;
    
    public Image musicButton;
    public  Sprite musicOn, musicOff;


    // Use this for initialization
    void Start ()
    {
        /* Game Initialization - TimeScale and Sound */
        if (mmsh == null)
        {
            // Only the first instance is kept in mmsh. A later instance leaves it unchanged.
            mmsh = this;
        }

        // Restores normal time in case gameplay left it paused. The loading coroutine waits with
        // WaitForSeconds, which uses scaled time and would never finish at a time scale of 0.
        Time.timeScale = 1;
        SoundManager._SoundManager.playMainMenuSounds(0.35f);

        if (AdsManager.adsManager.areAdsRemoved())
        {
            removeAdsButton.SetActive(false);
        }

        // Hidden once the stored unlock count equals Levels.Length - 1, the same value the
        // unlock-all purchase writes.
        if (PlayerPrefs.GetInt("TotalLevelsUnlocked") == (Levels.Length - 1))
        {
            unlockAllButton.SetActive(false);
        }

        // Turns global audio back on because musicState starts true on each load. A volume left at
        // 0 by musicToggle would otherwise disagree with that flag.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }

        StartCoroutine(showLoadingImage());
    }

    /// <summary>
    /// Keeps the loading image up for loadingDelayTime seconds, then does the rest of the start-up
    /// work.
    /// </summary>
    IEnumerator showLoadingImage()
    {
        loadingImage.SetActive(true);
        yield return new WaitForSeconds(loadingDelayTime);
        loadingImage.SetActive(false);

        // The flag is cleared before the ad is shown, so each return from gameplay triggers only
        // one ad.
        if (PlayerPrefs.GetInt("ComingFromGP", 0) == 1)
        {
            PlayerPrefs.SetInt("ComingFromGP", 0);
            AdsManager.adsManager.showAd();
        }

        // firstTimeComing(100) runs on every menu load, and the coins are displayed only after it.
        StoreScriptHandler.storeScript.firstTimeComing(100);
        updateCoins();
    }

    /* Update the Coins */
    public void updateCoins()
    {
        // Both text arrays show the same total from the store. The gold bar texts do not use a
        // separate amount.
        for (int i = 0; i < coinsText.Length; i++)
        {
            coinsText[i].text = StoreScriptHandler.storeScript.getTotalEarnedCoins().ToString();
        }

        for (int i = 0; i < goldBarText.Length; i++)
        {
            goldBarText[i].text = StoreScriptHandler.storeScript.getTotalEarnedCoins().ToString();
        }
    }

    /* Show Leaderboard */
    public void showLeaderboardUI()
    {
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the purchase handler from running
        // on a disabled menu and from being added twice when the object is enabled again.
        InAppPurchaseManager.PurchaseSucessFull += InAppPurchaseManager_PurchaseSucessFull;
    }

    private void OnDisable()
    {
        InAppPurchaseManager.PurchaseSucessFull -= InAppPurchaseManager_PurchaseSucessFull;
    }

    // Update is called once per frame
    void Update ()
    {
        /* Go Back or Exit Game */
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape on the main menu opens the exit menu, and Escape inside level or character
            // selection returns to the main menu. The two conditions are opposites, so one press
            // does only one of them.
            if (!inLevelSelection && !inSelectionScene)
            {
                AdsManager.adsManager.showExitMenu();
            }
            
        }

        /* Close Mother UI */
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.Escape))
        {
            if(inLevelSelection || inSelectionScene)
            {
                backFromLevelSelection();
            }
           
        }
    }

    public void initTraining()
    {
        // With requiresTraining at 0, only lock picking can be chosen. Any other value enables all
        // four trainings and shows the hand hint.
        if (PlayerPrefs.GetInt("requiresTraining", 0) == 0)
        {
            lockPickButton.interactable = true;
            safeButton.interactable = false;
            cameraButton.interactable = false;
            laserButton.interactable = false;
        }
        else
        {
            handTrainingLSSButton.SetActive(true);
            lockPickButton.interactable = true;
            safeButton.interactable = true;
            cameraButton.interactable = true;
            laserButton.interactable = true;
        }
    }

    public void showLevelSelection ()
    {
        inLevelSelection = true;
        inSelectionScene = false;
        initLevelSelection();
        mainMenu.SetActive(false);
        levelSelection.SetActive(true);
    }

    public void trainingLockPickEvent(int temp)
    {
        // Coins are taken only when the store reports the purchase went through. For example, 1000
        // coins and a cost of 300 leave 700, which is written back and shown. The other three
        // training events follow the same steps with their own store calls.
        if (StoreScriptHandler.storeScript.buyCurrentLockPickingTraining(temp))
        {
            int currentCoins = StoreScriptHandler.storeScript.getTotalEarnedCoins() - StoreScriptHandler.storeScript.returnCostOfLockPicking(temp);
            StoreScriptHandler.storeScript.setTotalEarnedCoins(currentCoins);
            updateCoins();
        }
    }

    public void trainingEvadeCameraEvent(int temp)
    {
        if (StoreScriptHandler.storeScript.buyCurrentEvadeCameraTraining(temp))
        {
            int currentCoins = StoreScriptHandler.storeScript.getTotalEarnedCoins() - StoreScriptHandler.storeScript.returnCostOfEvadeCamera(temp);
            StoreScriptHandler.storeScript.setTotalEarnedCoins(currentCoins);
            updateCoins();
        }
    }

    public void trainingLaserLightEvent(int temp)
    {
        if (StoreScriptHandler.storeScript.buyCurrentEvadeLaserTraining(temp))
        {
            int currentCoins = StoreScriptHandler.storeScript.getTotalEarnedCoins() - StoreScriptHandler.storeScript.returnCostOfEvadeLaser(temp);
            StoreScriptHandler.storeScript.setTotalEarnedCoins(currentCoins);
            updateCoins();
        }
    }

    public void trainingSafeCameraEvent(int temp)
    {
        if (StoreScriptHandler.storeScript.buyCurrentSafeTraining(temp))
        {
            int currentCoins = StoreScriptHandler.storeScript.getTotalEarnedCoins() - StoreScriptHandler.storeScript.returnCostOfSafeTrainig(temp);
            StoreScriptHandler.storeScript.setTotalEarnedCoins(currentCoins);
            updateCoins();
        }
    }

    public void callTraining(int temp)
    {
        StartCoroutine(delayedTrainingStart(temp));
    }

    /// <summary>
    /// Waits half a second of scaled time, saves the chosen index under SelectedLevel, and loads
    /// the scene at build index 2. Contracts load build index 1 instead.
    /// </summary>
    IEnumerator delayedTrainingStart(int temp)
    {
        yield return new WaitForSeconds(0.5f);
        loadingImage.SetActive(true);
        PlayerPrefs.SetInt("SelectedLevel", temp);
        SceneManager.LoadScene(2);
    }


    public void PlayButtonClickSound ()
    {
        SoundManager._SoundManager.playButtonClickSound();
    }

    public void settingsDialougStatus (bool temp)
    {
        // Opening the settings also shows an ad. Closing only hides the dialog.
        if (temp)
        {
            settingsDialoug.SetActive(true);
            AdsManager.adsManager.showAd();
        }

        else if (!temp)
        {
            settingsDialoug.SetActive(false);
        }
    }

    public void moreAppsButtonClicked()
    {
        Application.OpenURL(AdsManager.adsManager.moreAppsLink());
    }

    public void rateUsApp()
    {
        AdsManager.adsManager.showRateUsDialoug();
    }

    /* Level Selection UI back Button */
    public void backFromLevelSelection ()
    {
        // Clearing both flags makes the next Escape open the exit menu again.
        inSelectionScene = false;
        inLevelSelection = false;
        levelSelection.SetActive(false);
        mainMenu.SetActive(true);
    }

    /* Init Level Selection */
    void initLevelSelection ()
    {
        // Reading the pref again here lets an unlock-all purchase take effect without reloading
        // the menu.
        totalLevelsUnlocked = PlayerPrefs.GetInt("TotalLevelsUnlocked");

        // Until requiresTraining holds a non-zero value, contracts cannot be opened and the hand
        // hints point to training.
        if(PlayerPrefs.GetInt("requiresTraining",0) == 0)
        {
            Contracts.interactable = false;
            handTrainingLSSButton.SetActive(true);
            handTrainingButton.SetActive(true);
        }
        else
        {
            Contracts.interactable = true;
            handTrainingLSSButton.SetActive(false);
            handTrainingButton.SetActive(false);
        }

        showCurrentContract(currentSelectedLevel);
    }

    /* Unlocked Levels - Mother Function to pass On Values */
    public void showCurrentContract (int temp)
    {
        // Arrow visibility follows currentSelectedLevel, not temp. Index 0 hides the left arrow
        // and 9 hides the right one. Any index above 0 first shows both, so moving from 9 to 8
        // brings the right arrow back. At index 0 the right arrow keeps its previous state.
        if(currentSelectedLevel > 0)
        {
            leftButton.SetActive(true);
            rightButton.SetActive(true);
        }

        if(currentSelectedLevel == 0)
        {
            leftButton.SetActive(false);
        }

        if(currentSelectedLevel == 9)
        {
            rightButton.SetActive(false);
        }

        /* Sent according to parameters */
        /* 1. Contract Number,  */
        /* 2. Reward, */
        /* 3. Level Discription, */
        /* 4. Current Level Picture */
        switch (temp)
        {
            // Each case passes the contract number (index + 1), reward, XP, and minimum and
            // maximum time, and uses the index itself for the picture and description. For
            // example, index 9 shows Contract 10 with a reward of 25000 and 150 XP. An index
            // outside 0 to 9 falls to default and leaves the shown contract unchanged.
            case 0:
                selectRightLeftLevel(1, 8000, 20, "4:30", "6:30", 0, 0);
                break;
            case 1:
                selectRightLeftLevel(2, 5000, 45, "3:30", "5:40", 1, 1);
                break;
            case 2:
                selectRightLeftLevel(3, 10000, 65, "3:20", "5:00", 2, 2);
                break;
            case 3:
                selectRightLeftLevel(4, 7000, 60, "3:00", "5:20", 3, 3);
                break;
            case 4:
                selectRightLeftLevel(5, 7000, 45, "3:30", "5:40", 4, 4);
                break;
            case 5:
                selectRightLeftLevel(6, 8000, 30, "4:30", "6:30", 5, 5);
                break;
            case 6:
                selectRightLeftLevel(7, 5000, 60, "2:45", "4:15", 6, 6);
                break;
            case 7:
                selectRightLeftLevel(8, 10000, 100, "2:25", "3:35", 7, 7);
                break;
            case 8:
                selectRightLeftLevel(9, 15000, 100, "2:30", "3:25", 8, 8);
                break;
            case 9:
                selectRightLeftLevel(10, 25000, 150, "2:00", "3:35", 9, 9);
                break;


            default:
                break;
        }
    }

    /* Slect the Display Level Accordingly when a change in current Selected Level has been registered */
    public void selectRightLeftLevel (int contract_Number, int reward, int totalXp, string minTime, string maxTime, int contractImages, int currentLevelDiscription)
    {
        /* Get Current Level -> Display Values and Pictures */
        contractNumber.text = "Contract " + contract_Number;
        contractXp.text = "Total XP: " + totalXp;
        contractMinTime.text = "Minimum Time: " + minTime;
        contractMaxTime.text = "Maximum Time: " + maxTime;
        currentReward.text = "Total Reward: " + reward;
        // contractImages and currentLevelDiscription index the arrays directly, so a value past an
        // array's length throws before the next button is updated.
        contractImage.sprite = currentLevels[contractImages];
        levelDiscriptionCustom.text = levelDiscription[currentLevelDiscription];

        /* Show Accordingly, Next Button */
        if (currentSelectedLevel <= totalLevelsUnlocked)
        {
            // The check uses currentSelectedLevel rather than a parameter. With
            // totalLevelsUnlocked at 2, levels 0 to 2 show the next button and level 3 hides it.
            nextButton.SetActive(true);
        }

        else
        {
            nextButton.SetActive(false);
        }
    }

    /* Start Contract with Chosen Level */
    public void startContract()
    {
        // Stores the level being viewed under SelectedLevel and loads build index 1. selectLevel
        // does the same with an index passed in.
        loadingImage.SetActive(true);
        PlayerPrefs.SetInt("SelectedLevel", currentSelectedLevel);
        SceneManager.LoadScene(1);
    }

    public void selectLevel(int temp)
    {
        loadingImage.SetActive(true);
        PlayerPrefs.SetInt("SelectedLevel", temp);
        SceneManager.LoadScene(1);
    }

    /* ProductPurchased Handler */
    private void InAppPurchaseManager_PurchaseSucessFull()
    {
        // The two checks are independent. The buying id is compared with slot 0 for removing ads
        // and with slot 1 for unlocking levels, so each purchase reaches only its own branch.
        if (InAppPurchaseManager.inAppManager.currentInApps[0].inAppID.Equals(InAppPurchaseManager.inAppManager.getBuyingId()))
        {
            AdsManager.adsManager.removeAds();
            removeAdsButton.SetActive(false);
            AdsManager.adsManager.recordFBLogs("fb_mobile_purchase", "Remove Ads");
            AdsManager.adsManager.recordUnityLogs("Remove Ads Purchased");
        }

        if (InAppPurchaseManager.inAppManager.currentInApps[1].inAppID.Equals(InAppPurchaseManager.inAppManager.getBuyingId()))
        {
            // Writing the highest index unlocks every level. initLevelSelection then reloads that
            // value so the next button updates at once.
            PlayerPrefs.SetInt("TotalLevelsUnlocked", Levels.Length - 1);
            initLevelSelection();
            unlockAllButton.SetActive(false);
            AdsManager.adsManager.recordFBLogs("fb_mobile_purchase", "Unlock Levels");
            AdsManager.adsManager.recordUnityLogs("Unlock Levels Purchased");
        }
    }

    /* Removes Ads from Game */
    public void removeAds()
    {
        // Only starts the purchase. Ads are removed in the purchase-success handler when the store
        // reports success.
        InAppPurchaseManager.inAppManager.BuyProduct(InAppPurchaseManager.inAppManager.currentInApps[0].inAppID);
        /* Remove Ads */
    }

    /* Unlocks All the Available Levels */
    public void unlockLevels()
    {
        /* Unlock Levels*/
        InAppPurchaseManager.inAppManager.BuyProduct(InAppPurchaseManager.inAppManager.currentInApps[1].inAppID);
    }

    /* Link to Facebook Page */
    public void facebookLink()
    {
        Application.OpenURL(AdsManager.adsManager.fbPageLink());
    }

    /* Link to Google Plus Page */
    public void gPlusLink()
    {
        Application.OpenURL(AdsManager.adsManager.gPlusPageLink());
    }

    /* Sound Settings */
    public void SoundToggle()
    {
        // Affects only sfxSource. The pref stores the inverse of the state under the key musicVol:
        // 0 when effects are on and 1 when off.
        soundState = !soundState;

        if(soundState)
        {
            soundButton.sprite = soundOn;
            SoundManager._SoundManager.sfxSource.volume = 1;
            PlayerPrefs.SetInt("musicVol", 0);
        }

        else if(!soundState)
        {
            soundButton.sprite = SoundOff;
            SoundManager._SoundManager.sfxSource.volume = 0;
            PlayerPrefs.SetInt("musicVol", 1);
        }
    }

    /* Sound Settings */
    public void musicToggle()
    {
        // Sets AudioListener.volume, which mutes or restores all audio. It stores 0 under soundVol
        // when on and 1 when off.
        musicState = !musicState;

        if (musicState)
        {
            musicButton.sprite = musicOn;
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("soundVol", 0);
        }

        else if (!musicState)
        {
            musicButton.sprite = musicOff;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("soundVol", 1);
        }
    }

    /* Show PP */
    public void showPP()
    {
        Application.OpenURL(AdsManager.adsManager.returnPrivacyLink());
    }
}
