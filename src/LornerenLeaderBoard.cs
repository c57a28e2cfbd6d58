using UnityEngine;

/// <summary>
/// Posts the time bank to the top riders leaderboard.
/// </summary>
public class LornerenLeaderBoard : MonoBehaviour {

	/// <summary>
	/// The board keeps milliseconds, so 12.5 s is reported as 12500.
	/// </summary>
	public void saveScore(float timeBank) {
		Social.ReportScore((long)System.Math.Round(timeBank * 1000d), GoogleIDS.leaderboard_top_riders, (bool success) => {
			Debug.Log("score reported: " + success);
		});
	}
}
