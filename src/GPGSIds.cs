/*
 * Holds constant identifiers for a leaderboard and the app's package name.
 */
using UnityEngine;

public static class GPGSIds
{

    public const string Top_Riders = "YOUR_LEADERBOARD_ID";

    public const string package_name = "com.example.railrush";

}
