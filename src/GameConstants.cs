using UnityEngine;

/// <summary>
/// Saved game values: the level keys, coins and owned swords. Sword numbers are 1-based, and sword
/// 1 is owned from the start.
/// </summary>
public class GameConstants
{
    public const string selectedPref = "SelectedLevel";
    public const string unlockedPref = "UnlockedLevel";

    // Coins granted for each completed level.
    public const int levelReward = 500;

    /// <summary>
    /// The equipped sword, set by the sword shop and read by PlayerWeaponManager.
    /// </summary>
    public static int swordNumber = 1;

    public static int getCoins()
    {
        return PlayerPrefs.GetInt("Coins");
    }

    public static void setCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
    }

    public static void addCoins()
    {
        setCoins(getCoins() + levelReward);
    }

    public static int getSwordNumber(int swordNo)
    {
        if (swordNo == 1)
            return 1;
        return PlayerPrefs.GetInt("Sword" + swordNo);
    }

    public static void setSwordNo(int swordNo)
    {
        PlayerPrefs.SetInt("Sword" + swordNo, 1);
    }
}
