/*
 * Builds the game's three scenes for the console host and answers its lookups. Start registers one
 * maker method per scene in Engine.scenes, where list position is the build index, then queues
 * index 0. Engine calls a maker while it is loading, so the objects the maker makes get no Awake
 * or OnEnable until loading ends and Engine refreshes each root object. Boot queues the menu from
 * inside its own load, so Start runs two frames. The makers wire the game's scripts to objects,
 * sprites and clips that carry only a name.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the game: makes the objects of its scenes in build order, as the editor
/// laid them out, with blank art, and finds what a tap or a contact reaches.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Loads the boot scene, which loads the menu.
    /// </summary>
    public static void Start()
    {
        // Registering only while the list is empty keeps a second Start from adding the scenes
        // again and shifting their build indexes.
        if (Engine.scenes.Count == 0)
        {
            // List position is the build index: Boot is 0, MainMenu 1 and Level1 2, and
            // Application.LoadLevel finds these names with FindIndex.
            Engine.scenes.Add(("Boot", Boot));
            Engine.scenes.Add(("MainMenu", Menu));
            Engine.scenes.Add(("Level1", Gameplay));
        }
        // LoadScene only queues. The first frame loads Boot, whose maker queues index 1 after load
        // has already cleared the pending index. The second frame loads the menu, and the Sound
        // Manager and Ads objects survive it because their Awake marks them kept.
        SceneManager.LoadScene(0);
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
    }

    /// <summary>
    /// Runs frames of a tenth of a second for that many seconds of real time.
    /// </summary>
    public static void Wait(float seconds)
    {
        // Each frame is 0.1 s, and the count is seconds × 10 rounded to even: 1.24 gives 12
        // frames, 0.25 gives 2 and 0.04 gives none. Engine scales each frame by Time.timeScale, so
        // at scale 0 the frames still run, but game time and WaitForSeconds stand still.
        for (int i = 0; i < Math.Round(seconds * 10); i++)
            Engine.Frame(0.1f);
    }

    /// <summary>
    /// The first live, active component of that type.
    /// </summary>
    public static Component Find(Type type)
    {
        // Walks Engine.objects in creation order and returns the first match on an object that is
        // active up its parent chain and not destroyed. IsInstanceOfType lets a base type such as
        // Collider match its subclasses. Gives null when nothing matches, for instance a Collider
        // while the Player object is still inactive.
        foreach (GameObject go in Engine.objects)
            if (go.activeInHierarchy && go.GetComponent(type) != null)
                return go.GetComponent(type);
        return null;
    }

    /// <summary>
    /// Make is only called from the scene makers, which run while Engine is loading, so SetActive
    /// here just records the flag. Awake and OnEnable come later, when load refreshes the roots,
    /// and only for objects whose whole parent chain is active.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Sprites and clips carry only a name, which Program's show prints for sprites and the
    /// AudioSource log lines print for clips.
    /// </summary>
    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static void Boot()
    {
        // Three AudioSources on one object feed the manager's music, effect and end channels. This
        // object and Ads call DontDestroyOnLoad in Awake, which runs when Boot's load ends, one
        // frame before the menu replaces the scene.
        SoundManager_Script sound = Add<SoundManager_Script>("Sound Manager");
        sound.gpSound = Clip("gameplay music");
        sound.mmSound = Clip("menu music");
        sound.levelFail = Clip("level fail");
        sound.levelComplete = Clip("level complete");
        sound.clickSound = Clip("click");
        sound.pickUpSound = Clip("pickup");
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.effectSource = sound.gameObject.AddComponent<AudioSource>();
        sound.endSource = sound.gameObject.AddComponent<AudioSource>();

        ConsoliAds ads = Add<ConsoliAds>("Ads");
        ads.rateUsURL = "market://details?id=com.studio.game";
        ads.moreFunURL = "market://search?q=pub:Studio";

        // The game's code expects the menu at index 1.
        SceneManager.LoadScene(1);
    }

    static void Menu()
    {
        // Every menu object except the purchases object hangs under this Canvas root, so the
        // refresh at the end of loading reaches it all. Only the Main Menu panel starts active,
        // and each dialog starts hidden.
        Menus_Script_Handler menu = Add<Menus_Script_Handler>("Canvas");
        GameObject canvas = menu.gameObject;
        menu.enableHints_loadingScreen = true;
        menu.usingAboutUs_Dialoug = true;

        menu.main_menu_screen = Make("Main Menu", canvas);
        menu.PlayButton = Make("Play", menu.main_menu_screen);
        menu.RemoveAdsButton = Make("Remove Ads", menu.main_menu_screen);
        menu.aboutUsButton = Make("About Us", menu.main_menu_screen);
        menu.noAbout_US_MoreApps = Make("More Apps", menu.main_menu_screen);
        menu.privacyButton = Add<Image>("Privacy Policy", menu.main_menu_screen);
        // The privacy links and icons are parallel arrays: index i holds link and icon number i +
        // 1.
        menu.temp_privacyLink = new string[5];
        menu.privacyIcons = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            menu.temp_privacyLink[i] = "https://example.com/privacy-policy-" + (i + 1);
            menu.privacyIcons[i] = Blank("privacy icon " + (i + 1));
        }
        menu.pelderix_PrivacyLink = true;
        menu.fb_Link = "https://www.facebook.com/";
        menu.youTube_Link = "https://www.youtube.com/";
        menu.gPlus_Link = "https://plus.google.com/";
        menu.twitterLink = "https://twitter.com/";

        menu.level_selection = Make("Level Selection", canvas, false);
        // Each of the five level buttons starts locked: not interactable, and with a Lock child.
        menu.level = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            menu.level[i] = Make("Level " + (i + 1), menu.level_selection);
            menu.level[i].AddComponent<Button>().interactable = false;
            Make("Lock", menu.level[i]);
        }
        menu.watchVideoButton = Make("Watch Video", menu.level_selection);
        menu.unlockAllButton = Make("Unlock All", menu.level_selection);
        menu.restore = Make("Restore", menu.level_selection);

        menu.swordSelectionDialogue = Make("Sword Selection", canvas, false);
        menu.coinsText = Add<Text>("Coins", menu.swordSelectionDialogue);
        // prices[i] labels Sword i + 1, so only sword 1 is free, which matches GameConstants
        // treating sword 1 as owned. Each button's Equipped mark starts hidden.
        string[] prices = { "Free", "600", "1000", "1500" };
        menu.swordsButton = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            menu.swordsButton[i] = Make("Sword " + (i + 1), menu.swordSelectionDialogue);
            Add<Text>("Label", menu.swordsButton[i]).text = prices[i];
            Make("Equipped", menu.swordsButton[i], false);
        }

        menu.settings_Dialoug = Make("Settings", canvas, false);
        // High is the only quality mark shown at first.
        menu.lowCheck = Make("Low", menu.settings_Dialoug, false);
        menu.mediumCheck = Make("Medium", menu.settings_Dialoug, false);
        menu.highCheck = Make("High", menu.settings_Dialoug);
        menu.aboutUs_Dialoug = Make("About Us Dialog", canvas, false);
        menu.aboutUs_Text_UI = Add<Text>("About Us Text", menu.aboutUs_Dialoug);
        menu.aboutUs_text = "A sword fighting game by a small studio.";

        menu.loadingScreenObject = Make("Loading Screen", canvas, false);
        menu.inAppSheet = Make("In-App Sheet", canvas, false);
        // The purchases object is a root of its own, outside the Canvas, and is not kept, so the
        // next scene load destroys it along with the menu.
        menu.pelderixInApp = Add<PELDERIXInAppPurchases>("In-App Purchases");
        menu.pelderixInApp.SKUS = new[] { new PELDERIXInAppPurchases.SKU { ID = "remove_ads" }, new PELDERIXInAppPurchases.SKU { ID = "unlock_all" } };
    }

    static void Gameplay()
    {
        Gameplay_Script_Handler game = Add<Gameplay_Script_Handler>("HUD");
        GameObject hud = game.gameObject;
        game.loadingScreenObject = Make("Loading Screen", hud, false);
        // Add returns the Text, so Hint_Populate_Data lands on the same Loading Hint object and
        // gets the three hint lines.
        Add<Text>("Loading Hint", game.loadingScreenObject).gameObject.AddComponent<Hint_Populate_Data>().hint_data = new[] {
            "Sprint to close in on an enemy.", "Crouch to pass unseen.", "Switch weapons to fight with two swords." };

        game.objective_dailoug = Make("Objective Dialog", hud, false);
        Add<Text>("Objective", Make("Panel", game.objective_dailoug));
        game.objectiveText = new[] { "Defeat the 3 bandits at the camp.", "Reach the old bridge.",
            "Defeat the 2 guards, then reach the gate.", "Defeat the 4 raiders.", "Defeat the 5 warlords." };

        game.Targets = Add<Text>("Targets", hud);
        game.Map_Player = Make("Map Player", hud, false);
        game.gp_1 = Make("Move Controls", hud, false);
        game.gp_3 = Make("Action Buttons", hud, false);
        // In each pair, index 0 is the off sprite and index 1 the on sprite, and both buttons
        // start on off.
        game.sprint = new[] { Blank("sprint off"), Blank("sprint on") };
        game.crouch = new[] { Blank("crouch off"), Blank("crouch on") };
        game.sprintButton = Add<Image>("Sprint", game.gp_3);
        game.sprintButton.sprite = game.sprint[0];
        game.CrouchButton = Add<Image>("Crouch", game.gp_3);
        game.CrouchButton.sprite = game.crouch[0];

        game.pause_dailoug = Make("Pause Dialog", hud, false);
        game.level_fail = Make("Level Fail", hud, false);
        game.levelFailtext = Add<Text>("Fail Message", game.level_fail);
        game.level_complete = Make("Level Complete", hud, false);
        game.rate_us_dialoug = Make("Rate Us Dialog", hud, false);
        // Both camera states are roots: State 1 starts active and State 2 inactive.
        game.State1 = Make("Camera State 1");
        game.State2 = Make("Camera State 2", null, false);

        // One player and one minimap serve every level.
        GameObject player = Make("Player", null, false);
        player.tag = "Player";
        // This is the Collider that Program passes for a Collider argument, once the Player object
        // is active.
        player.AddComponent<Collider>();
        player.AddComponent<vMeleeManager>();
        PlayerWeaponManager weapons = player.AddComponent<PlayerWeaponManager>();
        // Five left and nine right weapons, numbered from 0, hang inactive under the player, and
        // each has a Blade child holding a vMeleeWeapon.
        weapons.allLeftWeapons = Weapons("Left Weapon ", 5, player);
        weapons.allRightWeapon = Weapons("Right Weapon ", 9, player);
        weapons.SwordSprite = Blank("sword");
        weapons.PunchSprite = Blank("punch");
        weapons.SwitchBtn = Add<Image>("Switch Weapon", game.gp_3);
        GameObject controls = Make("Player Controls", null, false);
        bl_MiniMap map = Add<bl_MiniMap>("MiniMap");

        // targets[n - 1] is level n's enemy count and lines up with objectiveText: level 1 has 3
        // bandits, and level 2 has 0 because it only asks the player to reach the bridge.
        int[] targets = { 3, 0, 2, 4, 5 };
        // The array has six slots and index 0 stays null, so level n sits at totalLevels[n] for n
        // from 1 to 5.
        game.totalLevels = new GameObject[6];
        for (int n = 1; n <= 5; n++)
        {
            LevelHandler level = Add<LevelHandler>("Level " + n, null, false);
            level.mapTarget = map;
            level.policePerson = player;
            level.personControls = controls;
            level.Player = Make("Spawn", level.gameObject).transform;
            // Spawn points step by 10 along x: level 3 spawns at (30, 0, 5).
            level.Player.position = new Vector3(10 * n, 0, 5);
            level.TotalTargets = targets[n - 1];
            level.hasWeapon = true;
            // Weapons cycle 1, 2, 3, 1, 2: for level 4, 3 % 3 + 1 = 1.
            level.WeaponNumber = (n - 1) % 3 + 1;
            // Only levels 2 and 3, whose objectives ask the player to reach a place, use a
            // destination, yet every level gets an inactive Destination object.
            level.hasDestination = n == 2 || n == 3;
            level.Destination = Make("Destination", level.gameObject, false);
            game.totalLevels[n] = level.gameObject;
        }

        // Both pickups are active roots with a minimap item, and the weapon pickup carries weapon
        // 3.
        PickUpTools weapon = PickUp("Weapon Pickup", map);
        weapon.isWeapon = true;
        weapon.WeaponNo = 3;
        PickUp("Tool Pickup", map).isTool = true;
    }

    static GameObject[] Weapons(string name, int count, GameObject player)
    {
        GameObject[] weapons = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            weapons[i] = Make(name + i, player, false);
            Add<vMeleeWeapon>("Blade", weapons[i]);
        }
        return weapons;
    }

    static PickUpTools PickUp(string name, bl_MiniMap map)
    {
        GameObject pickUp = Make(name);
        // The marker is parented to the MiniMap object, not to the pickup, so DestroyItem removes
        // the map icon and leaves the pickup in place.
        pickUp.AddComponent<bl_MiniMapItem>().marker = Make(name + " Marker", map.gameObject);
        return pickUp.AddComponent<PickUpTools>();
    }
}
