/*
 * Keeps ad settings as static fields shared across the game: a mediation flag, ad unit
 * identifiers, a Unity Ads identifier and a timer value.
 */
using UnityEngine;

public class GlobalVariable
{
	/// <summary>
	/// These are static but not const, so any code can change them at run time.
	/// </summary>
	public static bool mediationadmob = false;
	public static string banneradmob = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
	public static string interadmob = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
	public static string mediationinteradmob = "ca-app-pub-XXXXXXXXXXXXXXXX/MEDIATION_INTERSTITIAL_AD_UNIT_ID";
	public static string mediationrewardedvideoadmob = "ca-app-pub-XXXXXXXXXXXXXXXX/MEDIATION_REWARDED_AD_UNIT_ID";							
	public static string unityadsrewardvideo = "UNITY_ADS_GAME_ID";
	public static float timerad = 30f;
}
