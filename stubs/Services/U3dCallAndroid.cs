// Stand-in for the Android side of the app (store, billing, leaderboards, sharing). Each call
// prints what it was asked; billing answers unpaid, so openPay never credits coins.
using UnityEngine;

public static class U3dCallAndroid
{
    public static void openPay(string item) { Engine.Print("[android] openPay " + item + ": not paid"); }

    public static void ShowAchievementsRequested(int score) { Engine.Print("[android] achievements, score " + score); }

    public static void ShowLeaderboardsRequested(int score, int board) { Engine.Print("[android] leaderboard " + board + ", score " + score); }

    public static void ShareOther() { Engine.Print("[android] share"); }

    public static void OpenDownload(string package) { Engine.Print("[android] download " + package); }

    public static void OpenExitDialog() { Engine.Print("[android] exit dialog"); }

    public static void ShowMoreGames() { Engine.Print("[android] more games"); }
}
