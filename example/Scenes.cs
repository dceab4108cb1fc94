// The scenes, built in code as Unity's scene loader would build them from the scene files.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code; build is handed to PlayerLoop.buildScene and runs at the
/// end of the step in which a scene is loaded.
/// </summary>
public static class Scenes
{
    public static void build(int scene)
    {
        // Index 0 is the menu, and every other index gets the same level, which
        // GameplayScript_Handler tells apart by buildIndex.
        if (scene == 0)
        {
            mainMenu();
        }
        else
        {
            level();
        }
    }

    /* Scene 0 */
    static void mainMenu()
    {
        // Each name must match a field of AdsManager exactly, or load throws.
        load(new GameObject("AdsManager").AddComponent<AdsManager>(),
            ("productName", "Night Contracts"), ("packageName", "com.example.nightcontracts"), ("currentVersion", "1.0"),
            ("adMobInterstitialAdIdAnd", "admob-interstitial"), ("unityAdIDAnd", "1234567"), ("facebookInterstitialAdIdAnd", "fb-interstitial"),
            ("moreAppsLinks", links("more-apps")), ("privacyLinks", links("privacy")), ("privacyLink", "https://example.com/privacy"),
            ("launch_AccountName", AdsManager.launchingAccountName.RenriZo),
            ("gPlusLink", "https://plus.example.com/nightcontracts"), ("fbLink", "https://facebook.example.com/nightcontracts"));
        // With no values given, load still fills its empty sources and clips, each named after its
        // field.
        load(new GameObject("SoundManager").AddComponent<SoundManager>());
        // There are three costs per training, so the training levels are indexes 0 to 2.
        load(new GameObject("StoreScriptHandler").AddComponent<StoreScriptHandler>(),
            ("lockPickingCosts", new[] { 50, 150, 300 }), ("evadeCameraCosts", new[] { 80, 200, 400 }),
            ("evadeLaserCosts", new[] { 60, 180, 350 }), ("safeTrainingCosts", new[] { 70, 190, 380 }));
        load(new GameObject("InAppPurchaseManager").AddComponent<InAppPurchaseManager>(),
            ("currentInApps", new[] { new InAppPurchaseManager.InApp { inAppID = "remove_ads" }, new InAppPurchaseManager.InApp { inAppID = "unlock_all_levels" } }));
        // Each array has ten entries, one per contract.
        var menu = load(new GameObject("MainMenu").AddComponent<MainMenuScriptHandler>(),
            ("loadingDelayTime", 2f), ("contractLengths", 10),
            ("Levels", Enumerable.Range(1, 10).Select(i => new GameObject("Level" + i)).ToArray()),
            ("currentLevels", Enumerable.Range(1, 10).Select(i => new Sprite { name = "contract" + i }).ToArray()),
            ("levelDiscription", Enumerable.Range(1, 10).Select(i => "Target " + i + ": get in, take the goods and get out unseen.").ToArray()),
            ("coinsText", new[] { new GameObject("coinsText").AddComponent<Text>() }),
            ("goldBarText", new[] { new GameObject("goldBarText").AddComponent<Text>() }));
        // load made these objects active, so they are hidden here; while hidden, GameObject.Find
        // cannot reach them.
        menu.loadingImage.SetActive(false);
        menu.settingsDialoug.SetActive(false);
        menu.levelSelection.SetActive(false);
        // This is added without load, so none of its empty fields are filled.
        new GameObject("Arrows").AddComponent<RightLeft_SelectionHandler>();
    }

    static string[] links(string kind) => Enumerable.Range(0, 8).Select(i => "https://example.com/" + kind + "/" + i).ToArray();

    /* Scenes 1 (contract) and 2 (training) */
    static void level()
    {
        var handler = load(new GameObject("GameplayScript_Handler").AddComponent<GameplayScript_Handler>(), ("backToMenuDelay", 3f));
        handler.levelCompleteDialog.SetActive(false);
        handler.levelFailDialog.SetActive(false);

        // The tag and a 1x1x1 box at the origin let the trigger zones below detect the player.
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<FPSPlayer>();
        player.AddComponent<BoxCollider>();

        var laser = load(new GameObject("Laser").AddComponent<LaserDetectionHandller>());
        // The segment runs across x from -5 to 5 at z 10.
        laser.raycastOrigin.position = new Vector3(-5, 0, 10);
        laser.raycastEnd.position = new Vector3(5, 0, 10);

        var camera = load(new GameObject("SecurityCamera").AddComponent<SimpleCameraRotationHandler>(), ("multiplyingFactor", 30f));
        camera.cameraPoint.position = new Vector3(0, 3, 16);
        camera.rotationFromPoint.rotation = Quaternion.Euler(0, -45, 0);
        camera.rotationToPoint.rotation = Quaternion.Euler(0, 45, 0);
        // A 6x2x6 trigger centred on (0, 0, 20) spans z 17 to 23, so moving the player to z 20
        // sets off playerSpotted; the exit box below spans z 29 to 31.
        triggerZone(camera.coneMeshRenderer.gameObject, new Vector3(0, 0, 20), new Vector3(6, 2, 6), camera.playerSpotted);
        // gsh is read when the exit is entered, after the handler's Awake has set it, not when the
        // scene is built.
        triggerZone(new GameObject("Exit"), new Vector3(0, 0, 30), new Vector3(2, 2, 2), () => GameplayScript_Handler.gsh.levelFail_CompleteStatusEvent(true));
    }

    static void triggerZone(GameObject zone, Vector3 position, Vector3 size, UnityAction enter)
    {
        zone.transform.position = position;
        var box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        // load runs first, so an empty triggerEnterEvent field has been given an instance before
        // AddListener is called on it.
        load(zone.AddComponent<SimpleTriggerEvents>()).triggerEnterEvent.AddListener(enter);
    }

    /// <summary>
    /// Plays the scene loader for one component: sets the serialized values given by field name,
    /// then gives every empty object, component, asset or event field one of its own, named after
    /// the field.
    /// </summary>
    static T load<T>(T component, params (string field, object value)[] values)
    {
        // This uses typeof(T), so the fields are those of the type the caller passes.
        var fields = typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        foreach (var (field, value) in values)
        {
            // An unknown name makes First throw InvalidOperationException, and a value of the
            // wrong type makes SetValue throw.
            fields.First(f => f.Name == field).SetValue(component, value);
        }
        // Only null fields are filled: value-type fields are never null, and null arrays and
        // strings fall through every branch below.
        foreach (var f in fields.Where(f => f.GetValue(component) == null))
        {
            var type = f.FieldType;
            if (type == typeof(GameObject))
            {
                // The new object joins the loop's object list, so GameObject.Find can reach it by
                // the field's name.
                f.SetValue(component, new GameObject(f.Name));
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var holder = new GameObject(f.Name);
                // Every GameObject already has a Transform from its constructor, so that one is
                // used; a MonoBehaviour added here gets Awake on the next step.
                f.SetValue(component, type == typeof(Transform) ? holder.transform : holder.AddComponent(type));
            }
            else if (!type.IsArray && (type.Namespace ?? "").StartsWith("UnityEngine"))
            {
                var asset = Activator.CreateInstance(type);
                if (asset is UnityEngine.Object named)
                {
                    // Only a UnityEngine.Object has a name, so an AudioClip prints as its field
                    // name when the stub's AudioSource plays it.
                    named.name = f.Name;
                }
                f.SetValue(component, asset);
            }
        }
        return component;
    }
}
