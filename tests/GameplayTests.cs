/*
 * Drives the gameplay scene through the Play helpers. Each test starts a fresh menu, unlocks some
 * levels and enters a level, then calls the handler's public button methods or advances simulated
 * time with Scenes.Wait and Engine.Frame. It checks which dialogs are active, what text is shown,
 * what PlayerPrefs hold and what was printed to the console. Printed lines report sounds, ads and
 * opened links, so several tests assert on captured output. Play.Menu clears saved prefs,
 * purchases and the sword number, so each test begins from the same state.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// Reads the objective dialog's text from the first child of its first child, so a change to
    /// that dialog's hierarchy breaks the tests that read the objective.
    /// </summary>
    static Text ObjectiveText(Gameplay_Script_Handler game)
    {
        return game.objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>();
    }

    [Fact]
    public void LevelStartPlacesPlayerShowsTargetsThenObjective()
    {
        Gameplay_Script_Handler game = null;
        // The lambda assigns game so that output from the whole start-up is captured. Play.Level
        // calls startGame for levels above 2, so level 3 gets past the sword dialog.
        string printed = Play.Printed(() => game = Play.Level(3, 3));
        // The test takes entry 3 of totalLevels for level 3 and expects it to be the active level,
        // with the player placed at its Player transform.
        LevelHandler level = game.totalLevels[3].GetComponent<LevelHandler>();
        PlayerWeaponManager player = Play.Find<PlayerWeaponManager>();

        Assert.True(level.gameObject.activeSelf);
        Assert.Equal(level.Player.position, player.transform.position);
        // Level 3 is expected to need two kills, so its counter starts at 0 / 2, while level 1
        // needs three.
        Assert.Equal("0 / 2", game.Targets.text);
        Assert.True(player.allLeftWeapons[1].activeSelf);
        Assert.Contains("playing gameplay music, looped", printed);
        Assert.Contains("banner hidden", printed);
        // The timing is checked on either side of 2 seconds. At 1.9 s the screen is still loading
        // and the objective is hidden; by 2.1 s they have swapped, so the switch falls inside that
        // 0.2 s window.
        Scenes.Wait(1.9f);
        Assert.True(game.loadingScreenObject.activeSelf);
        Assert.False(game.objective_dailoug.activeSelf);

        Scenes.Wait(0.2f);
        Assert.False(game.loadingScreenObject.activeSelf);
        Assert.True(game.objective_dailoug.activeSelf);
        // For level 3 the objective text is taken from objectiveText index 2, one less than the
        // level number.
        Assert.Equal(game.objectiveText[2], ObjectiveText(game).text);
    }

    [Fact]
    public void ObjectiveOkShowsMapPlayerThenButtons()
    {
        Gameplay_Script_Handler game = Play.Level(1, 1);
        // Waiting 2 seconds lets the objective dialog appear before OK is pressed.
        Scenes.Wait(2);
        game.Ok_dailoug_pressed();
        Assert.False(game.objective_dailoug.activeSelf);
        Assert.True(game.Map_Player.activeSelf);
        // Right after OK the map is shown but gp_1 is not; gp_1 and gp_3 are expected within the
        // next 2 seconds.
        Assert.False(game.gp_1.activeSelf);
        Scenes.Wait(2);
        Assert.True(game.gp_1.activeSelf);
        Assert.True(game.gp_3.activeSelf);
    }

    [Fact]
    public void KillingEveryTargetCompletesTheLevel()
    {
        Gameplay_Script_Handler game = Play.Level(1, 1);
        LevelHandler level = Play.Find<LevelHandler>();
        // Two of level 1's three kills give 2 / 3, and 3 seconds later the completion screen has
        // still not appeared.
        level.EnemyKilled();
        level.EnemyKilled();
        Assert.Equal("2 / 3", game.Targets.text);
        Scenes.Wait(3);
        Assert.False(game.level_complete.activeSelf);

        level.EnemyKilled();
        Assert.Equal("3 / 3", game.Targets.text);
        // The third kill reaches the target, and completion shows within 3 seconds rather than at
        // once.
        Scenes.Wait(3);
        Assert.True(game.level_complete.activeSelf);
    }

    [Fact]
    public void LastKillShowsTheDestinationWhereTheLevelHasOne()
    {
        Gameplay_Script_Handler game = Play.Level(2, 2);
        // Level 2 shows its Destination from the start. Level 3 hides it until its second and last
        // kill, and even then level_complete is still inactive 3 seconds later.
        Assert.True(Play.Find<LevelHandler>().Destination.activeSelf);

        game = Play.Level(3, 3);
        LevelHandler level = Play.Find<LevelHandler>();
        level.EnemyKilled();
        Assert.False(level.Destination.activeSelf);
        level.EnemyKilled();
        Assert.True(level.Destination.activeSelf);
        Scenes.Wait(3);
        Assert.False(game.level_complete.activeSelf);
    }

    [Fact]
    public void LevelCompleteGrantsCoinsUnlocksAndNextOpensLevelSelection()
    {
        Gameplay_Script_Handler game = Play.Level(1, 1);
        // level_complete_dailoug itself is passed as the Action, so only its output is captured.
        // On a fresh save one win gives exactly levelReward coins, raises unlocked from 1 to 2,
        // freezes time and asks for interstitial 2.
        string printed = Play.Printed(game.level_complete_dailoug);
        Assert.Equal(GameConstants.levelReward, GameConstants.getCoins());
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.unlockedPref));
        Assert.True(game.level_complete.activeSelf);
        Assert.False(game.rate_us_dialoug.activeSelf);
        Assert.True(Time.timeScale < 0.001f);
        Assert.Contains("playing level complete", printed);
        Assert.Contains("showing interstitial 2", printed);

        game.next_button_pressed();
        // One frame lets the requested scene load before the menu handler is looked up. Build
        // index 1 is expected to open with level selection showing and level 2's button usable.
        Play.Frame();
        Menus_Script_Handler menu = Play.Find<Menus_Script_Handler>();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(menu.level_selection.activeSelf);
        Assert.True(menu.level[1].GetComponent<Button>().interactable);
    }

    [Fact]
    public void OnlyBeatingTheHighestLevelUnlocksAndRateDialogShowsOnceOnLevel3()
    {
        // Beating level 2 with 4 levels unlocked leaves the pref at 4, because only a win on the
        // highest unlocked level raises it.
        Play.Level(2, 4).level_complete_dailoug();
        Assert.Equal(4, PlayerPrefs.GetInt(GameConstants.unlockedPref));

        Gameplay_Script_Handler game = Play.Level(3, 3);
        // On level 3 the rate dialog comes first, and the complete screen appears only after
        // not_now_rate.
        game.level_complete_dailoug();
        Assert.True(game.rate_us_dialoug.activeSelf);
        Assert.False(game.level_complete.activeSelf);
        game.not_now_rate();
        Assert.True(game.level_complete.activeSelf);

        game.restart_game_play();
        Play.Frame();
        // A restart reloads the scene, so the handler is read again from gsh. The second win on
        // level 3 skips the rate dialog and goes straight to the complete screen.
        game = Gameplay_Script_Handler.gsh;
        game.level_complete_dailoug();
        Assert.False(game.rate_us_dialoug.activeSelf);
        Assert.True(game.level_complete.activeSelf);
    }

    [Fact]
    public void PlayerDeathFailsTheLevelAndRestartOrHomeLoad()
    {
        Gameplay_Script_Handler game = Play.Level(1, 1);
        game.PlayerDied();
        // The fail screen is expected between 2.9 and 3.1 seconds after PlayerDied.
        Scenes.Wait(2.9f);
        Assert.False(game.level_fail.activeSelf);
        Scenes.Wait(0.2f);
        Assert.True(game.level_fail.activeSelf);
        Assert.Equal("You have got killed by enemies, Better luck next time.", game.levelFailtext.text);

        game.restart_game_play();
        Play.Frame();
        // Restart reloads scene Level1 with a new handler, and home on that handler loads
        // MainMenu.
        Assert.NotSame(game, Gameplay_Script_Handler.gsh);
        Assert.Equal("Level1", Application.loadedLevelName);
        Gameplay_Script_Handler.gsh.home();
        Play.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void FailAndCompleteShareOneLatch()
    {
        Gameplay_Script_Handler game = Play.Level(1, 1);
        // Whichever end screen comes first wins. After a completion, a later fail shows nothing
        // and no ad. After a fail, a completion grants no unlock and no coins, so unlocked stays 1
        // and coins stay 0.
        game.level_complete_dailoug();
        string printed = Play.Printed(() => game.level_fail_dailoug("late"));
        Assert.False(game.level_fail.activeSelf);
        Assert.DoesNotContain("interstitial", printed);

        game = Play.Level(1, 1);
        game.level_fail_dailoug("fail");
        game.level_complete_dailoug();
        Assert.False(game.level_complete.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.unlockedPref));
        Assert.Equal(0, GameConstants.getCoins());
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestoresIt()
    {
        Gameplay_Script_Handler game = Play.Level(1, 1);
        // Escape is pressed and one frame is run while output is captured. The pause dialog
        // replaces the map, time is frozen, interstitial 3 is shown and the music pauses.
        string printed = Play.Printed(() => Play.Key(KeyCode.Escape));
        Assert.True(game.pause_dailoug.activeSelf);
        Assert.False(game.Map_Player.activeSelf);
        Assert.True(Time.timeScale < 0.001f);
        Assert.Contains("showing interstitial 3", printed);
        Assert.Contains("gameplay music paused", printed);

        // Resuming sets timeScale back to exactly 1 and brings the map back.
        game.resume_game_play();
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.pause_dailoug.activeSelf);
        Assert.True(game.Map_Player.activeSelf);

        // The back key opens no pause over an end screen.
        game.level_fail_dailoug("fail");
        Play.Key(KeyCode.Escape);
        Assert.False(game.pause_dailoug.activeSelf);
    }

    [Fact]
    public void SprintCrouchCameraAndRateUs()
    {
        Gameplay_Script_Handler game = Play.Level(1, 1);
        // Sprint flips between sprite 0 and sprite 1 on each call. Crouch shows sprite 1 for true
        // and sprite 0 for false.
        game.sprintToggle();
        Assert.Same(game.sprint[1], game.sprintButton.sprite);
        game.sprintToggle();
        Assert.Same(game.sprint[0], game.sprintButton.sprite);
        game.crouchToggle(true);
        Assert.Same(game.crouch[1], game.CrouchButton.sprite);
        game.crouchToggle(false);
        Assert.Same(game.crouch[0], game.CrouchButton.sprite);

        // CamSwitch alternates between State1 and State2, so two calls return to the starting
        // camera.
        game.CamSwitch();
        Assert.True(game.State2.activeSelf);
        Assert.False(game.State1.activeSelf);
        game.CamSwitch();
        Assert.True(game.State1.activeSelf);
        Assert.False(game.State2.activeSelf);

        Assert.Contains("opening " + ConsoliAds.Instance.RateUsURL(), Play.Printed(game.rateUSButton));
    }

    [Fact]
    public void SwitchWeaponCyclesModesByTheEquippedSword()
    {
        Play.Level(1, 1);
        // Sword 2 is chosen after the level has loaded, and switchWeapon is expected to pick it
        // up.
        GameConstants.swordNumber = 2;
        PlayerWeaponManager player = Play.Find<PlayerWeaponManager>();
        vMeleeManager melee = Play.Find<vMeleeManager>();

        // Mode 1 activates right weapon 2 with the sword sprite. Mode 2 adds left weapon 0. Mode 3
        // replaces left weapon 0 with left weapon 2 and makes the melee right weapon the one under
        // right weapon 6.
        player.switchWeapon();
        Assert.True(player.allRightWeapon[2].activeSelf);
        Assert.Same(player.allRightWeapon[2].transform.GetChild(0).GetComponent<vMeleeWeapon>(), melee.rightWeapon);
        Assert.Same(player.SwordSprite, player.SwitchBtn.sprite);
        player.switchWeapon();
        Assert.True(player.allLeftWeapons[0].activeSelf);
        Assert.True(player.allRightWeapon[2].activeSelf);
        player.switchWeapon();
        Assert.False(player.allLeftWeapons[0].activeSelf);
        Assert.True(player.allLeftWeapons[2].activeSelf);
        Assert.Same(player.allRightWeapon[6].transform.GetChild(0).GetComponent<vMeleeWeapon>(), melee.rightWeapon);

        // Three calls have been made, so currentWeapon is 3; Length minus 3 more calls bring it to
        // allLeftWeapons.Length. One further call wraps to mode 0, which clears both melee weapons
        // and shows the punch sprite.
        for (int mode = 4; mode <= player.allLeftWeapons.Length; mode++)
            player.switchWeapon();
        Assert.Equal(player.allLeftWeapons.Length, player.currentWeapon);
        player.switchWeapon();
        Assert.Equal(0, player.currentWeapon);
        Assert.Null(melee.leftWeapon);
        Assert.Null(melee.rightWeapon);
        Assert.Same(player.PunchSprite, player.SwitchBtn.sprite);

        // Mode 1 after a pickup's mode 3 drops the left weapon.
        player.assignWeapon(3);
        player.switchWeapon();
        Assert.Null(melee.leftWeapon);
    }

    [Fact]
    public void PickupsAreCollectedByThePlayer()
    {
        Play.Level(2, 2);
        PlayerWeaponManager player = Play.Find<PlayerWeaponManager>();
        Assert.False(player.allLeftWeapons[1].activeSelf);
        // OnTriggerEnter is private, so it is called through reflection with the Collider that
        // Play.Find returns as the touching collider.
        MethodInfo touch = typeof(PickUpTools).GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic);

        // The weapon pickup, then the tool pickup, which leaves the weapons as they are.
        for (int i = 0; i < 2; i++)
        {
            PickUpTools pickUp = Play.Find<PickUpTools>();
            // The marker is read before the touch, because both the pickup and its minimap marker
            // are removed from Engine.objects afterwards.
            GameObject marker = pickUp.GetComponent<bl_MiniMapItem>().marker;
            string printed = Play.Printed(() => touch.Invoke(pickUp, new object[] { Play.Find<Collider>() }));
            Assert.Contains("Sound: pickup", printed);
            Assert.DoesNotContain(pickUp.gameObject, Engine.objects);
            Assert.DoesNotContain(marker, Engine.objects);
            Assert.True(player.allLeftWeapons[1].activeSelf);
        }
        // After two passes no pickup is left in the scene.
        Assert.Null(Play.Find<PickUpTools>());
    }

    [Fact]
    public void LoadingHintsChangeEvery2SecondsNeverRepeating()
    {
        Play.Level(1, 1);
        Text hint = Play.Find<Hint_Populate_Data>().GetComponent<Text>();
        Play.Frame();
        Assert.StartsWith("Hint: ", hint.text);
        string last = hint.text;
        // unchanged counts how long the hint has stayed the same, in 0.1 s steps, and longest
        // keeps the maximum over 40 simulated seconds. A new hint every 2 seconds keeps longest
        // near 2. If the same hint came up twice in a row, the run would reach about 4, above the
        // 3.5 limit.
        float unchanged = 0, longest = 0;
        for (int i = 0; i < 400; i++)
        {
            Engine.Frame(0.1f);
            unchanged = hint.text == last ? unchanged + 0.1f : 0;
            longest = Math.Max(longest, unchanged);
            last = hint.text;
        }
        Assert.InRange(longest, 1.8f, 3.5f);

        // With hints disabled the scene is restarted, and two frames are run before the new hint
        // text is read and expected to be empty.
        Hint_Populate_Data.enableHints = false;
        Gameplay_Script_Handler.gsh.restart_game_play();
        Play.Frame();
        Play.Frame();
        Assert.Equal("", Play.Find<Hint_Populate_Data>().GetComponent<Text>().text);
    }
}
