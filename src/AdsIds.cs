/*
 * Holds ad, analytics and package identifiers as class-level values that other code reads by name,
 * without creating an instance.
 */
using UnityEngine;
public class AdsIds
{
    /// <summary>
    /// These are static fields rather than constants, so they can be reassigned at runtime and
    /// every reader then sees the new value.
    /// </summary>
    public static string admobBannerId = "ADMOB_BANNER_ID";
    public static string admobFullId = "ADMOB_INTERSTITIAL_ID";
    public static string admobRewardId = "ADMOB_REWARDED_ID";
    public static string unityId = "UNITY_ADS_GAME_ID";
    public static string googleAnalysisId = "GOOGLE_ANALYTICS_ID";
    public static string chartboostAppId = "CHARTBOOST_APP_ID";
    public static string chartboostAppSign = "CHARTBOOST_APP_SIGNATURE";

    public const string developer = "Sample+Studio";

    /// <summary>
    /// Constants are inlined at compile time into any code that uses them.
    /// </summary>
    public const string game1 = "com.example.streetspeed";
    public const string game2 = "com.example.citydrift";
    public const string game3 = "com.example.streetspeed";
    public const string game4 = "com.example.citydrift";
    public const string game5 = "com.example.citydriving";

}
