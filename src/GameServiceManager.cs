using UnityEngine;

public class GameServiceManager {

	public static readonly GameServiceManager Instance = new GameServiceManager ();

	// Placeholder leaderboard id.
	const string leaderboardId = "LEADERBOARD_ID";

	/// <summary>
	/// Reports the best score to the leaderboard and, when that succeeds, opens it.
	/// </summary>
	public void ReportScore(){
		Social.ReportScore (GameDataManager.Instance.GetBestScore (), leaderboardId, (bool success) => {
			if (success)
				Social.ShowLeaderboardUI ();
		});
	}
}
