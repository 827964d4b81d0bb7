// Stand-in for the studio's ads/store SDK (not its code): the static entry points the game calls.
// No ad is shown and nothing is sold: callbacks run at once, a rewarded ad counts as watched,
// store actions open the store page (Application.OpenURL) and leaderboards print what they would submit.
using System;
using UnityEngine;

public static class GameManager
{
	static string package;

	public static void SetPackage(string packageName) { package = packageName; }

	public static void GameStart() { EngineHost.Print("SDK: game start"); }

	// Interstitial points: the SDK calls back once its ad has closed; here at once.
	public static void GamePause(Action callback) { callback(); }
	public static void GameOver(Action callback) { callback(); }
	public static void ExitGame(Action callback) { callback(); }
	public static void ExitMenu(Action callback) { callback(); }
	public static void LoadGame(Action callback) { callback(); }

	// The rewarded ad counts as watched; the registered GameInterface decides the reward.
	public static void GetFreeCoint()
	{
		EngineHost.Print("SDK: rewarded ad watched");
		GameInterface.registered.AddCoins(0);
	}

	public static void OpenDownload(string id) { Application.OpenURL(StorePage(id)); }
	public static void RateGame() { Application.OpenURL(StorePage(package)); }
	public static void ShareOther() { Application.OpenURL(StorePage(package)); }

	public static void ShowLeaderboardsRequested(int score, int board) { EngineHost.Print("Leaderboard " + board + ": submit " + score); }
	public static void ShowAchievementsRequested(int level) { EngineHost.Print("Achievements: submit level " + level); }

	static string StorePage(string id) { return "https://play.google.com/store/apps/details?id=" + id; }
}
