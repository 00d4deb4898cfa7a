/*
 * Holds the game's shared constants: string keys for saved settings, progress and purchase flags,
 * store product identifiers for two store builds, tutorial key prefixes, and timing values. The
 * keys and identifiers are static readonly, so they cannot be reassigned. The timing values and
 * tutorial prefixes are plain static fields that any code can change at runtime. The class has no
 * instance members, so it serves only as a namespace for these values.
 */
using UnityEngine;

public class GameConstants
{
    /// <summary>
    /// Each value is a key string, so renaming one changes where the value is stored and loses
    /// anything saved under the old key.
    /// </summary>
    public static readonly string soundStatus = "soundStatus";
    public static readonly string musicStatus = "musicStatus";
    public static readonly string totalCoins = "totalCoins";
    public static readonly string totalScore = "totalScore";
    public static readonly string levelStar = "StarsOfLevel";
    public static readonly string shouldLevelScreenActive = "ShouldLevelScreenActive";
    public static readonly string scrolValueConstant = "ScrolValueConstant";

    public static readonly string levelNumber = "LevelNumber";
    public static readonly string levelNumberItemUnlock = "LevelNumberItemUnlock";
    public static readonly string levelNumberItemUnlockIndex = "LevelNumberItemUnlockIndex";
    public static readonly string selectedLevelNumber = "SelectedLevelNumber";
    public static readonly string selectedLevelTime = "SelectedLevelTime";
    public static readonly string selectedLevelTargetCustomers = "SelectedLevelTargetCustomers";
    public static readonly string selectedLevelTotalCustomers = "SelectedLevelTotalCustomers";
    
    public static readonly string numberForGiveDataToGP = "NumberForGiveDataToGP";
    
    public static readonly string envoinmentEffectNumber = "EnvoinmentEffectNumber";

    /// <summary>
    /// Timing values in float and int. They are not readonly, so a change made at runtime affects
    /// every reader for the rest of the session.
    /// </summary>
    public static float cookingTimeOfSmallImages = 2f;
    public static float cookingTimeOfLargeImages = 3f;
    public static float burntTime = 50f;
    public static float animationsTime = .3f;
    public static float timeOffillingDrinks = 5f;
    public static float timeOffillingIceCream = 3f;
    public static float orderBoxAnimationTime = .3f;
    public static float thinkingTimeOfCustomer = 2f;
    public static int timeForUpdateThings = 2;

    //Store Related constants for android version
    public static readonly string unlockEverythingKey = "com.melrovik.icecreammaker.cookinggame.unlockeverything";
    /// <summary>
    /// Product identifiers for the first store build. Each must equal the product registered in the
    /// store exactly, or purchases will not match.
    /// </summary>
    public static readonly string buySmallPackOfCoinsKey = "com.melrovik.streetfood.cooking.chef.buysmallpack";
    public static readonly string buyMediumPackOfCoinsKey = "com.melrovik.streetfood.cooking.chef.buymediumpack";
    public static readonly string buyLargePackOfCoinsKey = "com.melrovik.streetfood.cooking.chef.buylargepack";
    public static readonly string removeAdsKey = "com.melrovik.icecreammaker.cookinggame.removeads";
    public static readonly string unlockAllLevel = "com.melrovik.icecreammaker.cookinggame.unlockalllevels";

    //Store Related constants for LattestMarket version
    public static readonly string unlockEverythingKeyLM = "com.melrovik.streetfood.cooking.chef.unlockeverythinglt";
    /// <summary>
    /// Identifiers for the second store build, which differ from the first set by the trailing
    /// "lt".
    /// </summary>
    public static readonly string buySmallPackOfCoinsKeyLM = "com.melrovik.streetfood.cooking.chef.buysmallpacklt";
    public static readonly string buyMediumPackOfCoinsKeyLM = "com.melrovik.streetfood.cooking.chef.buymediumpacklt";
    public static readonly string buyLargePackOfCoinsKeyLM = "com.melrovik.streetfood.cooking.chef.buylargepacklt";
    public static readonly string removeAdsKeyLM = "com.melrovik.streetfood.cooking.chef.removeadslt";

    /// <summary>
    /// Keys for flags that record purchase and dialogue state.
    /// </summary>
    public static readonly string isRemoveAds = "isAdsRemoved";
    public static readonly string isunlockAll = "isunlockAll";
    public static readonly string isunlockAllLevels = "isUnlockAllLEvels";
    public static readonly string dialogueCounter = "DialogueCounter";
    public static readonly string adsCounter = "AdsCounter";
    public static readonly string isCoinsGivenToUser = "IsCoinsGivenToUser";
    public static readonly string isLimitedOfferDialogueShown = "IsLimmmitedOfferDialogueShown";

    /// <summary>
    /// Tutorial key prefixes; callers add a step number, as CustomerManager does to form
    /// "Level1Tutorial2".
    /// </summary>
    public static string level1Tutorial = "Level1Tutorial";
    public static string level2Tutorial = "Level2Tutorial";
    public static string level3Tutorial = "Level3Tutorial";
    public static string level4Tutorial = "Level4Tutorial";
    public static string level5Tutorial = "Level5Tutorial";
    public static string level6Tutorial = "Level6Tutorial";

    /// <summary>
    /// Has no initializer, so it stays null until some code assigns it.
    /// </summary>
    public static string checkForWatchVideo;
}
