/*
 * Rewards an invitation that worked: when the Facebook leaderboard has loaded and the friend last
 * invited (PlayerPrefs "inv1", kept by InviteAbleFriend and LeaderBoardUIHandler) is on it, the
 * player gets coins once and the congratulation panel shows until it is closed.
 */
using UnityEngine;
using Facebook;

public class RewardHandler : MonoBehaviour {

	// coins the player gets when the friend last invited is on the leaderboard
	public int rewardCoins = 500;
	public GameObject congratulationPanel;

	public void checkForRewards () {
		string invitedId = PlayerPrefs.GetString("inv1", string.Empty);
		if (invitedId.Equals(string.Empty)) {
			return;
		}
		foreach (LeaderboardEntry entry in FacebookManager.Instance.getFriendsDatafromPrefernces()) {
			if (entry.Id == invitedId) {
				PlayerPrefs.SetString("inv1", string.Empty);
				PreferenceManager.addGameCoins(rewardCoins);
				Constant.Current_Scene = Constant.Scenes.CongratulationScene;
				congratulationPanel.SetActive(true);
				return;
			}
		}
	}

	public void closeButtonAction () {
		Constant.Current_Scene = Constant.Scenes.MainMenu;
		congratulationPanel.SetActive(false);
	}
}
