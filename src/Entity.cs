/*
 * Holds process-wide game state in static fields: audio volumes, prompt settings and achievement
 * values read from PlayerPrefs, plus popup, ad and timer flags that live only in memory. The
 * static constructor fills the persisted group once, and the rest of the game reads and writes the
 * fields directly. This class only reads PlayerPrefs, so assigning a field here does not store it.
 */
using UnityEngine;
using System;

public static class Entity
{

    public static int IsPushAlert;
    public static int IsRateUsAble;
    public static int IsRateUsAble_Number;
    /// <summary>
    /// Field initializers run before the static constructor body, so this 1f is always replaced by
    /// the saved volume or by GetFloat's own default of 1.
    /// </summary>
    public static float IsBGMSave = 1f;
    public static float IsSoundSave = 1f;

    /// <summary>
    /// The popup flags are not loaded from PlayerPrefs, so each one starts false on every launch.
    /// </summary>
    public static bool IsSettingPop;
    public static bool IsMoreGetKeyPop;
    public static bool IsQuitPop;
    public static bool IsPausePop;
    public static bool IsGameEndPop;
    public static bool IsHallClearPop;
    public static bool IsThemeClearPop;
    public static bool IsGameHintAskPop_Picture;
    public static bool IsGameHintAskPop_Number;
    public static bool IsGameHintPop_Picture;
    public static bool IsCreditPop;

    /// <summary>
    /// These flags and the counter below are not persisted, so each launch starts with every flag
    /// true and the counter at 0.
    /// </summary>
    public static bool google_login_flag = true;
    public static bool admob_banner_flag = true;
    public static bool admob_InterstitialAd_flag = true;
    public static int admob_InterstitialAd_counter;
    public static bool admob_rewardAd_flag = true;

    /// <summary>
    /// This is not loaded either. It holds default(DateTime), which is DateTime.MinValue, until
    /// something assigns it, and the interval flag below starts false.
    /// </summary>
    public static DateTime GetMoreKeyStart;
    public static bool GetMoreKeyInterval;

    /// <summary>
    /// The 80 field is declared before the 50 one, but the constructor loads each field by its own
    /// key, so declaration order has no effect.
    /// </summary>
    public static int achievement_10_stars;
    public static int achievement_20_stars;
    public static int achievement_30_stars;
    public static int achievement_80_stars;
    public static int achievement_50_stars;
    public static int achievement_100_stars;
    public static int achievement_200_stars;
    public static int achievement_400_stars;
    public static int achievement_700_stars;
    public static int achievement_graduation;
    public static int achievement_art_lover;
    public static int achievement_cat_friends;
    public static int achievement_dog_friends;
    public static int achievement_flower_lover;
    public static int achievement_food_lover;
    public static int achievement_ploy_expert;
    public static int achievement_rabbit_friends;
    public static int achievement_move_baby;
    public static int achievement_move_kid;
    public static int achievement_move_junior;
    public static int achievement_move_senior;
    public static int achievement_move_master;
    public static int achievement_keys;
    public static int achievement_collector;
    public static int achievement_master_key;
    public static int achievement_maze;

    /// <summary>
    /// Runs once, on the first access to any member of Entity, so the saved values load lazily
    /// rather than at a fixed startup point. Every key defaults to 0 when it is absent, the
    /// volumes to 1.
    /// </summary>
    static Entity()
    {
        // Unity permits PlayerPrefs calls only from the main thread, so the first access to any
        // Entity member must happen there or this constructor fails.
        IsPushAlert = PlayerPrefs.GetInt("IsPushAlert", 0);
        IsRateUsAble = PlayerPrefs.GetInt("IsRateUsAble", 0);
        IsRateUsAble_Number = PlayerPrefs.GetInt("IsRateUsAble_Number", 0);
        IsBGMSave = PlayerPrefs.GetFloat("IsBGMSave", 1f);
        IsSoundSave = PlayerPrefs.GetFloat("IsSoundSave", 1f);

        // Each key string equals its field name. Changing a key without moving the stored value
        // makes GetInt fall back to 0, so the saved value reads as 0 again.
        achievement_10_stars = PlayerPrefs.GetInt("achievement_10_stars", 0);
        achievement_20_stars = PlayerPrefs.GetInt("achievement_20_stars", 0);
        achievement_30_stars = PlayerPrefs.GetInt("achievement_30_stars", 0);
        achievement_50_stars = PlayerPrefs.GetInt("achievement_50_stars", 0);
        achievement_80_stars = PlayerPrefs.GetInt("achievement_80_stars", 0);
        achievement_100_stars = PlayerPrefs.GetInt("achievement_100_stars", 0);
        achievement_200_stars = PlayerPrefs.GetInt("achievement_200_stars", 0);
        achievement_400_stars = PlayerPrefs.GetInt("achievement_400_stars", 0);
        achievement_700_stars = PlayerPrefs.GetInt("achievement_700_stars", 0);
        achievement_graduation = PlayerPrefs.GetInt("achievement_graduation", 0);
        achievement_art_lover = PlayerPrefs.GetInt("achievement_art_lover", 0);
        achievement_cat_friends = PlayerPrefs.GetInt("achievement_cat_friends", 0);
        achievement_dog_friends = PlayerPrefs.GetInt("achievement_dog_friends", 0);
        achievement_flower_lover = PlayerPrefs.GetInt("achievement_flower_lover", 0);
        achievement_food_lover = PlayerPrefs.GetInt("achievement_food_lover", 0);
        achievement_ploy_expert = PlayerPrefs.GetInt("achievement_ploy_expert", 0);
        achievement_rabbit_friends = PlayerPrefs.GetInt("achievement_rabbit_friends", 0);
        achievement_move_baby = PlayerPrefs.GetInt("achievement_move_baby", 0);
        achievement_move_kid = PlayerPrefs.GetInt("achievement_move_kid", 0);
        achievement_move_junior = PlayerPrefs.GetInt("achievement_move_junior", 0);
        achievement_move_senior = PlayerPrefs.GetInt("achievement_move_senior", 0);
        achievement_move_master = PlayerPrefs.GetInt("achievement_move_master", 0);
        achievement_keys = PlayerPrefs.GetInt("achievement_keys", 0);
        achievement_collector = PlayerPrefs.GetInt("achievement_collector", 0);
        achievement_master_key = PlayerPrefs.GetInt("achievement_master_key", 0);
        achievement_maze = PlayerPrefs.GetInt("achievement_maze", 0);
    }
}
