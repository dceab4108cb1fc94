/*
 * Keeps one persistent object that sets up AdMob, Unity Ads and the Facebook SDK, shows
 * interstitial and rewarded ads, records analytics events, opens store and social links, and runs
 * a first-launch terms consent flow. Awake keeps the first instance in the static adsManager and
 * starts a location lookup. Start then picks the ad IDs and, when the device is online,
 * initialises the networks and preloads an AdMob interstitial. The lookup either calls
 * CallTermsAndCondition with an empty country or passes the coordinates to a static getCountry
 * method on the Android activity class. CallTermsAndCondition either stores consent silently for a
 * non-EU country or shows a popup, and the TC_Consent and AdsRemoved PlayerPrefs keys keep consent
 * and ad removal across launches. Nearly every network or analytics call is skipped while
 * Application.internetReachability reports no connection, so events and rewards in that state are
 * dropped rather than queued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using AudienceNetwork;
using GoogleMobileAds.Api;
using Facebook.Unity;
using SimpleJSON;
using UnityEngine.Analytics;

public class AdsManager : MonoBehaviour {

	[Header("*** Game Essentials ***")]
	public string productName;
	/// <summary>
	/// Used to build the Play Store URLs for rating, invites and shares, and as the prefix of the
	/// Java class name called during the location lookup.
	/// </summary>
	public string packageName;
	public string currentVersion;

	[Header ("*** Android Ad ID's ***")]
	public string adMobInterstitialAdIdAnd;
	public string unityAdIDAnd;
	public string facebookInterstitialAdIdAnd;

	[Header("*** iOS Ad ID's ***")]
	public string adMobInterstitialAdIdIOS;
	public string unityAdIDIOS;
	public string facebookInterstitialAdIdIOS;

	/// <summary>
	/// Active IDs used when the ad objects are created; initAdsIDs fills them, so it must run
	/// before initAds.
	/// </summary>
	private string adMobInterstitialAdId;
	private string unityAdID;
	private string facebookInterstitialAdId;

	[Header ("** Other Information **")]

	[Header("More Apps Link Info.")]
    [SerializeField]
	string[] moreAppsLinks;
	/// <summary>
	/// Keeps the last link chosen by moreAppsLink, so selecting None returns whatever was chosen
	/// before, or null on the first call.
	/// </summary>
	private string finalLauchLink;
	/// <summary>
	/// Selects an entry in both moreAppsLinks and privacyLinks, each of which therefore needs at
	/// least eight entries.
	/// </summary>
	public launchingAccountName launch_AccountName;

	[Header("Rate Us Link")]
    [SerializeField]
	string rateAppsLink;

	[Header("Google Plus Link")]
    [SerializeField]
	string gPlusLink;

	[Header("Facebook Link")]
    [SerializeField]
	string fbLink;

	[Header("Privacy Links Info.")]
	[SerializeField]
	string[] privacyLinks;
	/// <summary>
	/// Inspector default; CallTermsAndCondition replaces it from privacyLinks for every account
	/// name except None.
	/// </summary>
	[SerializeField]
	string privacyLink;

	[Header("-- Testing Mode --")]
    [SerializeField]
	bool testingMode;

	//Ads Properties
	private bool Initialized;				//Checking ad is initialized or not
	private bool adsRemoved = false;		//Checking Remove ads status

	private GoogleMobileAds.Api.InterstitialAd interstitial;	//Admob Interstitial
	private GoogleMobileAds.Api.InterstitialAd interstitialRewarded;	//Admob Interstitial
	private AdRequest interstitialRequest;		//Building of Admob Intersitial
	private AdRequest rewardedRequest;			//Building of Admob Rewarded Video
	private AdView adView;				//Building Facebook Banner
	private AudienceNetwork.InterstitialAd interstitialAd;	//Building of Facebook Interstitial

	//Admob
	private RewardBasedVideoAd rewardBasedVideo;

	private bool facebookInterstitialAdLoaded;	//Checker if facebook interstitial is loaded
	private int backMenuShowingCount;		//Counter for back main menu to do not show too often
	private int bacToMMShowingCount;		//Counter for back main menu to do not show too often
	private int settingShowingCount;		//Counter for setting to do not show too often

	private int pauseMenuShowingCount;
	private int failCompleteShowingCount;
	private bool termsPending;		//A location lookup or the consent popup is open


	/// <summary>
	/// Filled only after a successful Facebook login in OnLogin; empty or the inspector value until
	/// then.
	/// </summary>
	public string userID;


	/// <summary>
	/// Singleton reference that other scripts use to reach the surviving instance.
	/// </summary>
	public static AdsManager adsManager;

	void Awake()
	{
		// The first instance registers itself and survives scene loads; any later copy, such as
		// one in a reloaded scene, destroys its own GameObject.
		if (adsManager == null) {
			adsManager = this;
			DontDestroyOnLoad (gameObject);
		} 
		else 
		{
			Destroy (gameObject);
		}

		// Keeps the screen from dimming for as long as the app runs, not only during ads.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Runs in Awake, before Start sets up ads, so the consent lookup and popup can begin
		// before any ad network is initialised.
		callTermsAndCondition();
	}



	void Start()
	{
		initAdsIDs();
		initAds();
    }

	void initAdsIDs()
	{
		// Only the Android IDs are copied, and only with testingMode off; in testing mode the
		// private IDs keep their default value.
		if (!testingMode) 
		{
			//Initial admob AD_ID
			adMobInterstitialAdId = adMobInterstitialAdIdAnd;
			unityAdID = unityAdIDAnd;
			facebookInterstitialAdId = facebookInterstitialAdIdAnd;
		}
    }

	void initAds()
	{

		//If internet is available, we will initial AD
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			// Set only on this online path, so showAd retries initAds later when this run found no
			// connection.
			Initialized = true;

			// The in-memory flag is loaded from PlayerPrefs only here, so areAdsRemoved reports
			// false until initAds has run online, unless removeAds was called first.
			if (PlayerPrefs.GetInt ("AdsRemoved", 0) == 1) {
				adsRemoved = true;
			} 

			//Initial Admob
			interstitial = new GoogleMobileAds.Api.InterstitialAd (adMobInterstitialAdId);

            //Initial Unity
            Advertisement.Initialize (unityAdID, testingMode);

			//Initial Facebook
			if (!FB.IsInitialized) 
			{
				// Initialize the Facebook SDK
				FB.Init(InitCallback, OnHideUnity);
			} else {
				// Already initialized, signal an app activation App Event
				FB.ActivateApp ();
			}

            // Overwrites the inspector value of rateAppsLink, so after an online start rateLink
            // always returns the Play Store page built from packageName.
            rateAppsLink = "https://play.google.com/store/apps/details?id=" + packageName;

            //Request Interstitial Ad
            requestAdmobInterstitial();
        }
    }

	//To initial Facebook SDK
	private void InitCallback ()
	{
		// Activates the app event only when the SDK reports success; a failed init is only logged
		// and is not retried here.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (FB.IsInitialized) {
				FB.ActivateApp ();
			} else {
				Debug.Log ("Failed to Initialize the Facebook SDK");
			}
		}
	}

	public void loginFb()
	{
			// Read permissions requested in one login call; the result goes to OnLogin, which
			// reads the user ID from the current access token.
			List<string> permissions = new List<string> ();
			permissions.Add ("public_profile");
			permissions.Add ("email");
			permissions.Add ("user_friends");

			FB.LogInWithReadPermissions (permissions, OnLogin);
	}

    void appInvite()
    {
        // Sends a Play Store link for this package as the invite; the lambda only logs cancelled,
        // failed or successful results.
        FB.Mobile.AppInvite(new Uri("https://play.google.com/store/apps/details?id="+packageName), null, (IAppInviteResult result) =>
        {
            if (result.Cancelled)
            {
                Debug.Log("Invite cancelled" + result.Error);
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.Log(result.Error);
            }
            else
            {
                Debug.Log("Invited was shared sucessfully" + result.RawResult);
            }
        });
    }

    public void Invite()
    {
        // Opens a Facebook request dialog with a fixed message and title; no callback is passed,
        // so the outcome is not observed.
        FB.AppRequest(
          "You should really try this game.",
          null,
          null,
          null,
          null,
          string.Empty,
          "Check this super game!",
          null
        );
    }

    void onAppInvite(IAppInviteResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Invite cancelled" + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log(result.Error);
        }
        else
        {
            Debug.Log("Invited was shared sucessfully" + result.RawResult);
        }
    }

    public void shareAchivementOnFB(string temp)
    {
        var url = "https://play.google.com/store/apps/details?id="+packageName;
        // The achievement text in temp is inserted into the share description; the callback treats
        // cancellation and any error the same way and otherwise logs the post ID when one is
        // returned.
        FB.ShareLink(new Uri(url),
            "Achivement Unlocked",
            "I have unlocked "+temp+" achivement on this awsome game. wana try?",
            null,
            (IShareResult result) =>
            {
                if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
                {
                    Debug.Log("Share error" + result.Error);
                }
                else if (!string.IsNullOrEmpty(result.PostId))
                {
                    Debug.Log(result.PostId);
                }
                else {
                    Debug.Log("Sucessfully shared");
                }
            });
    }

    void onShareFb(IShareResult result)
    {
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Share error" + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            Debug.Log(result.PostId);
        }
        else {
            Debug.Log("Sucessfully shared");
        }
    }

    //To log in to Facebook
    private void OnLogin(ILoginResult result)
	{
		// Success is judged by FB.IsLoggedIn rather than by fields of the result, and only then is
		// userID stored.
		if (FB.IsLoggedIn) {
			AccessToken token = AccessToken.CurrentAccessToken;
			userID = token.UserId;
			Debug.Log ("token.UserId = " + token.UserId);
		} else {
			Debug.Log ("Login Failed");
		}
	}

	private void OnHideUnity (bool isGameShown)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			// Freezes game time while the Facebook overlay hides the game and restores normal
			// speed when it returns; offline, timeScale is left as it is.
			if (!isGameShown) {
				// Pause the game - we will need to hide
				Time.timeScale = 0;
			} else {
				// Resume the game - we're getting focus again
				Time.timeScale = 1;
			}   
		}
	}

	//Load Facebook Interstitial
	public void LoadInterstitial()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			// The new ad replaces any earlier one without disposing it.
			interstitialAd = new AudienceNetwork.InterstitialAd (facebookInterstitialAdId);
			// Registers the ad with this GameObject before callbacks are set and the load starts.
			this.interstitialAd.Register (this.gameObject);

			// The loaded flag is set only from this callback, so showFacebookInterstitial cannot
			// show an ad until the SDK reports a finished load.
			interstitialAd.InterstitialAdDidLoad = (delegate () {
				Debug.Log ("Interstitial ad loaded.");
				this.facebookInterstitialAdLoaded = true;
			});
			// Load failures are ignored, so the flag stays false and the next
			// showFacebookInterstitial call starts a new load.
			interstitialAd.InterstitialAdDidFailWithError = (delegate (string error) {
			});
			interstitialAd.InterstitialAdWillLogImpression = (delegate () {
				Debug.Log ("Interstitial ad logged impression.");
			});
			interstitialAd.InterstitialAdDidClick = (delegate () {
				Debug.Log ("Interstitial ad clicked.");
			});

			// Initiate the request to load the ad.
			interstitialAd.LoadAd ();
		}
	}

    //Request Admob Interstitial
    private void requestAdmobInterstitial()
    {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			//Admob Interstitial
			interstitialRequest = new AdRequest.Builder ().Build ();
			interstitial.LoadAd (interstitialRequest);
		}
    }

    //Destroy Facebook Banner
    public void destroyFacebookBannerAd()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Disposes the banner only when the device is online and a banner object exists.
			if (adView)
			{
				adView.Dispose();
			}
		}
	}

    //Show Ad
    public void showAd()
    {
		// initAds creates the interstitial only online, so a session that started offline sets up
		// its ads on the first call made online.
		if (!Initialized) {
			initAds ();
		}
		// Nothing is shown offline or once ads are removed. AdMob is preferred; Unity Ads is the
		// fallback only when no AdMob interstitial is loaded yet.
		if (Application.internetReachability != NetworkReachability.NotReachable && !areAdsRemoved()) {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			} else {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				}
			}
			// A new AdMob interstitial is requested after every attempt, whether or not an ad was
			// shown, so one is usually ready for the next call.
			requestAdmobInterstitial ();
		}
    }

	/// <summary>
	/// Returns true only when a loaded Facebook ad was shown; the flag is cleared so the same ad is
	/// not shown twice, and a missing ad starts a load and returns false.
	/// </summary>
	private bool showFacebookInterstitial(){
		
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			if(this.facebookInterstitialAdLoaded) {
				this.interstitialAd.Show();
				this.facebookInterstitialAdLoaded = false;
				return true;
			} else {
				LoadInterstitial ();
			}
		}
		return false;
	}

	//Rewarded VideoAd (RVA)
	//Show unity rewardedAd
	public void showUnityRewardedAd()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			// Does nothing when no Unity ad is ready; the caller receives no result and no reward
			// in that case.
			if (Advertisement.IsReady ()) {
				// ShowOptions object has a 'resultCallback' member, allowing you to pass in a method to call that will inform you of the outcome of the ad view.
				ShowOptions options = new  ShowOptions();
				// The outcome arrives asynchronously in HandleShowResult once the player closes
				// the video.
				options.resultCallback = HandleShowResult;

				// If you want to add a custom zone, simply pass the string ID of the zone as the first parameter.
				Advertisement.Show("rewardedVideo", options);
			}
		}
	}

	//This method handle the return of reward video from unity 
	void HandleShowResult (ShowResult result)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			// Only a finished video rewards the player; if the connection drops before the result
			// arrives, the whole check is skipped and no reward is given.
			if (result == ShowResult.Finished) {
				Debug.Log ("AdsManger : Video completed - Offer a reward to the player");

				// Sends an analytics event marking the finished rewarded video before subscribers
				// are notified.
				UnityEngine.Analytics.Analytics.CustomEvent("AdManager: Unity", new Dictionary<string, object>{{ "Rewareded Event ", "Completed" }});

				// Raises the static event so any subscribed script can grant its reward; this
				// class grants none itself.
				rewardedCompleted();
			} else if (result == ShowResult.Skipped) {
				Debug.Log ("AdsManger : Video was skipped - Do NOT reward the player");
			} else if (result == ShowResult.Failed) {
				Debug.Log ("AdsManger : Video failed to show");
			}
		}
	}

    //Facebook Log function
    public void recordFBLogs(string eventName, string temp)
    {
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			// The description text is sent under the fb_description parameter; offline calls are
			// dropped, not queued.
			FB.LogAppEvent(
				eventName,
				null,
				new Dictionary<string, object>() { { "fb_description", temp } }
			);
		}
    }

    //Unity Log function
    public void recordUnityLogs (string temp)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			// Sends a custom event named by the whole text, with no parameters; offline calls are
			// dropped.
			UnityEngine.Analytics.Analytics.CustomEvent (temp);
        }
	}

    //Unity Log function with value
    public void recordUnityLogs(string logName, string logDiscription, int number)
    {
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			// Sends one parameter whose key is the description and whose value is the number, for
			// example ("Level", "Score", 120) gives Level with {Score: 120}.
			UnityEngine.Analytics.Analytics.CustomEvent (logName, new Dictionary<string, object>{{ logDiscription, number }});
		}
    }

    //Quit dialog in main menu
    public void showExitMenu()
	{
		// Native popup; Yes logs and quits the app, while No and dismissal only log.
		var popup = new MNPopup ("Exit Game", "Do you really want to exit");
		popup.AddAction ("Yes", () => {
			Debug.Log ("User Exit from Menu.");
			recordUnityLogs ("User exit the game from main menu");
			Application.Quit ();
		});
		popup.AddAction ("No", () => {
			Debug.Log ("No do not exit this game");
		});
		popup.AddDismissListener (() => {
			Debug.Log ("dismiss listener");
		});
		popup.Show ();
	}


    //Rate us in main menu
    public void showRateUsDialoug()
	{
		var popup = new MNPopup("Rate Us", "If you like our game take a moment to rate it.");
		popup.AddAction("Yes", () => {
			Debug.Log ("User Rated from Rate Us Dialoug");
			recordUnityLogs ("User Rated from Rate Us Dialoug");
			// Opens whatever rateLink returns at the moment of tapping, which is the Play Store
			// page once initAds has run.
			Application.OpenURL(rateLink());
		});
		popup.AddAction("No", () => {
			Debug.Log ("User Did not Rate");
			recordUnityLogs ("User Did not Rate");
		});
		popup.AddDismissListener (() => {
			Debug.Log ("dismiss listener");
		});
		popup.Show ();
	}

	//Remove Ads after premium purchased
	public void removeAds()
	{
		// Persisted first so the removal survives restarts; the in-memory flag makes it take
		// effect at once for showAd.
		PlayerPrefs.SetInt ("AdsRemoved", 1);
		adsRemoved = true;
	}
    
	//Check if ads removed or not
	public bool areAdsRemoved()
	{
		// Returns the in-memory flag only; see initAds for when it is loaded from PlayerPrefs.
		return adsRemoved;
	}

	//Get the url of give applauching for More Apps
	public string moreAppsLink()
	{
		// Indices do not follow the enum order: for example DorteTix selects moreAppsLinks[4] and
		// PriroNia selects moreAppsLinks[3].
		if (launch_AccountName.Equals (launchingAccountName.DorteTix)) {
			finalLauchLink = moreAppsLinks [4];
		} else if (launch_AccountName.Equals (launchingAccountName.MelraLix)) {
			finalLauchLink = moreAppsLinks [0];
		} else if (launch_AccountName.Equals (launchingAccountName.IxreVo)) {
			finalLauchLink = moreAppsLinks [1];
		} else if (launch_AccountName.Equals (launchingAccountName.RenriZo)) {
			finalLauchLink = moreAppsLinks [2];
		} else if (launch_AccountName.Equals (launchingAccountName.VelteLin)) {
			finalLauchLink = moreAppsLinks [5];
		} else if (launch_AccountName.Equals (launchingAccountName.SelriNor)) {
			finalLauchLink = moreAppsLinks [6];
		} else if (launch_AccountName.Equals (launchingAccountName.PriroNia)) {
			finalLauchLink = moreAppsLinks [3];
		} else if (launch_AccountName.Equals (launchingAccountName.BribeLio)) {
			finalLauchLink = moreAppsLinks [7];
		} else if (launch_AccountName.Equals (launchingAccountName.None)) {
			Debug.LogError ("None Selected on launch account name.");
		} else if (!launch_AccountName.Equals (launchingAccountName.None)) {
			Application.OpenURL (finalLauchLink);
		}

		// Returns the chosen link without opening it for every named account; the caller decides
		// what to do with it.
		return finalLauchLink;
	}

	//Return something to parse to the app store  to launch the Rate us screen
	public string rateLink()
	{
		// Inspector value before initAds runs online, the built Play Store URL afterwards.
		return rateAppsLink;
	}

	//Returns the GPlus link of the game
	public string gPlusPageLink()
	{
		return gPlusLink;
	}

	//Returns the facebook page link of that app
	public string fbPageLink()
	{
		return fbLink;
	}

    public delegate void onRewardedVideoViewedSuccessfull();
    /// <summary>
    /// Static, so subscribers stay attached across scenes and are shared by every instance; it is
    /// raised only for a finished Unity rewarded video.
    /// </summary>
    public static event onRewardedVideoViewedSuccessfull rewardedCompleted;

    public void callTermsAndCondition()
	{
		// The GameObject's name is handed to the coroutine, which passes it to the Android
		// getCountry call.
		StartCoroutine (GetLongLat (gameObject.name));
	}

	private IEnumerator GetLongLat(string GameObjectName)
	{
			// With location services disabled the coroutine ends without setting termsPending and
			// without calling CallTermsAndCondition, so no consent popup appears on this path.
			if (!Input.location.isEnabledByUser) {
				yield break;
			}

			// Marks the lookup as open so OnApplicationFocus does not start a second one
			// meanwhile.
			termsPending = true;
			Input.location.Start ();

			// Waits at most 20 one-second steps for the service to leave the Initializing state.
			int maxWait = 20;

			while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) {
				yield return new WaitForSeconds (1);
				maxWait--;
			}

			// maxWait reaches 0 only after all 20 waits, so a service that finishes starting
			// during the last wait is still treated as a timeout.
			if (maxWait < 1) {
				print ("Timed out");
				Input.location.Stop ();
				CallTermsAndCondition("");
				yield break;
			}

			// Timeout and failure both fall back to an empty country, which CallTermsAndCondition
			// treats like an EU country and answers with the popup if consent is not yet stored.
			if (Input.location.status == LocationServiceStatus.Failed) {
				print ("Unable to determine device location");
				Input.location.Stop ();
				CallTermsAndCondition("");
				yield break;
			} else {
				print ("Location: " + Input.location.lastData.latitude + " " + Input.location.lastData.longitude + " " + Input.location.lastData.altitude + " " + Input.location.lastData.horizontalAccuracy + " " + Input.location.lastData.timestamp);

				// On success the coordinates go to a static Java method on the activity class
				// named from packageName, and termsPending stays true until CallTermsAndCondition
				// runs.
				AndroidJavaClass jc = new AndroidJavaClass (packageName+".UnityPlayerActivity");	
				jc.CallStatic ("getCountry", GameObjectName,Input.location.lastData.latitude.ToString (),Input.location.lastData.longitude.ToString ()); 
			}
			Input.location.Stop ();
		}

	/// <summary>
	/// Holds full names, three-letter codes and two-letter codes, plus a few other names for the
	/// United Kingdom. Contains uses exact, case-sensitive matching, so "germany" or "Deutschland"
	/// counts as non-EU.
	/// </summary>
	private List<string> EUlist = new List<string>() {
		"Austria",
		"AUT",
		"AT",
		"Belgium",
		"BEL",
		"BE",
		"Bulgaria",
		"BGR",
		"BG",
		"Croatia",
		"HRV",
		"HR",
		"Republic of Cyprus",
	    "CYP",
		"CY",
		"Cyprus",
		"Czech Republic",
		"CZE",
		"CZ",
		"Denmark",
		"DNK",
		"DK",
		"Estonia",
		"EST",
		"EE",
		"Finland",
		"FIN",
		"FI",
		"France",
		"FRA",
		"FR",
		"Germany",
		"DEU",
		"DE",
		"Greece",
		"GRC",
		"GR",
		"Hungary",
		"HUN",
		"HU",
		"Ireland",
		"IRL",
		"IE",
		"Italy",
		"ITA",
		"IT",
		"Latvia",
		"LVA",
		"LV",
		"Lithuania",
		"LTU",
		"LT",
		"Luxembourg",
		"LUX",
		"LU",
		"Malta",
		"MLT",
		"MT",
		"Netherlands",
		"NLD",
		"NL",
		"Poland",
		"POL",
		"PL",
		"Portugal",
		"PRT",
		"PT",
		"Romania",
		"ROU",
		"RO",
		"Slovakia",
		"SVK",
		"SK",
		"Slovenia",
		"SVN",
		"SI",
		"Spain",
		"ESP",
		"ES",
		"Sweden",
		"SWE",
		"SE",
		"UK",
		"GBR",
		"GB",
		"Great Britan",
		"England",
		"United Kingdom"
	};

	public void CallTermsAndCondition(string CountryName)
	{
		// Clears the pending flag first because the lookup has ended; it is set again below if the
		// popup is shown.
		termsPending = false;

		// Uses its own index order, for example DorteTix selects privacyLinks[0] while
		// moreAppsLink selects moreAppsLinks[4]; None keeps the inspector link.
		if (launch_AccountName.Equals (launchingAccountName.DorteTix)) {
			privacyLink = privacyLinks [0];
		} else if (launch_AccountName.Equals (launchingAccountName.MelraLix)) {
			privacyLink = privacyLinks [1];
		} else if (launch_AccountName.Equals (launchingAccountName.IxreVo)) {
			privacyLink = privacyLinks [2];
		} else if (launch_AccountName.Equals (launchingAccountName.RenriZo)) {
			privacyLink = privacyLinks [3];
		} else if (launch_AccountName.Equals (launchingAccountName.VelteLin)) {
			privacyLink = privacyLinks [4];
		} else if (launch_AccountName.Equals (launchingAccountName.SelriNor)) {
			privacyLink = privacyLinks [5];
		} else if (launch_AccountName.Equals (launchingAccountName.PriroNia)) {
			privacyLink = privacyLinks [6];
		} else if (launch_AccountName.Equals (launchingAccountName.BribeLio)) {
			privacyLink = privacyLinks [7];
		}

		// A known non-EU country stores consent without asking; an empty or EU country goes on to
		// the popup check.
		if (CountryName != string.Empty && !EUlist.Contains (CountryName)) {
			recordUnityLogs ("Non EU-Country: " + CountryName);
			PlayerPrefs.SetInt ("TC_Consent", 1);
		} else {
			if (CountryName == string.Empty) {
				recordUnityLogs ("Country: Unable to fetch Country");
			} else {
				recordUnityLogs ("EU-Country: " + CountryName);
			}
			// The popup appears only while consent is not stored, so once Ok has been tapped later
			// calls only log the country.
			if (PlayerPrefs.GetInt ("TC_Consent", 0) == 0) {
				var popup = new MNPopup ("Terms and Condition", productName +" is Free to Play. Your use of "+ productName + " is subject to our Terms of Services and Privacy Policy which can be found here. Tap OK to accept our Terms and Privacy Policy.");
				// Only Ok stores consent; this is the only button that ends future prompts.
				popup.AddAction ("Ok", () => {
					Debug.Log ("User Rated from Rate Us Dialoug");
					PlayerPrefs.SetInt ("TC_Consent", 1);
					recordUnityLogs ("User gave consent to Terms and Conditions");
				});
				// Opens the privacy link but stores no consent, so the popup can appear again on a
				// later focus loss or launch.
				popup.AddAction ("Terms and Conditions", () => {
					Debug.Log ("User Did not Rate");
					recordUnityLogs ("User Viewed Terms and Conditions");
					Application.OpenURL (returnPrivacyLink ());
				});
				// Dismissal also stores no consent; it only reopens the way for OnApplicationFocus
				// to prompt again.
				popup.AddDismissListener (() => {
					Debug.Log ("dismiss listener");
					termsPending = false;
				});
				// Set before Show so that the focus loss caused by the popup itself does not
				// restart the lookup.
				termsPending = true;
				popup.Show ();
			}
		}
	}

	public string returnPrivacyLink()
	{
		return privacyLink;
	}

	void OnApplicationQuit()
	{
		// The retry key is cleared so it never carries over to the next launch.
		PlayerPrefs.DeleteKey ("retry");
        recordUnityLogs("User left the game");
	}

    private void OnApplicationFocus(bool hasFocus)
    {
		// While consent is not yet stored, a focus loss with no lookup or consent popup open
		// restarts the location lookup and may show the consent popup again.
		if (!hasFocus && !termsPending && (PlayerPrefs.GetInt ("TC_Consent", 0) == 0)) {
			callTermsAndCondition ();
		}
    }

    private void OnApplicationPause(bool pauseStatus)
    {
    }

    /// <summary>
    /// Values are used only for the link lookups above; reordering them changes the enum's integer
    /// values and with them the choice saved in the inspector.
    /// </summary>
    public enum launchingAccountName
	{
		None,
		RenriZo,
		MelraLix,
		IxreVo,
		PriroNia,
		DorteTix,
		VelteLin,
		SelriNor,
		BribeLio
	};
	
}
