/*
 * Holds the same leaderboard and package values as GPGSIds, under different member names.
 */
using UnityEngine;

public static class GoogleIDS
{

    public const string leaderboard_top_riders = "YOUR_LEADERBOARD_ID";

    public const string package_name = "com.example.railrush";
}
