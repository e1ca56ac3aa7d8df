/*
 * Fills one leaderboard row from a LeaderboardEntry with the name, the score and a 64x64 profile
 * picture fetched asynchronously, and lets the row send an app request to that player.
 */
using UnityEngine;
using System.Collections;
using Facebook;

public class LeaderBoardUIHandler : MonoBehaviour {
	
	public LeaderboardEntry mProfile;
	
	public GameObject FriendPic;
	public TextMesh name;
	
	public TextMesh scores;
	public TextMesh levelNum;

	Texture2D imageUrl;

	void Start () {
	}

	void Update () {
	}

	//load the current leadboard player details
	public void loadData(LeaderboardEntry pProfile)
	{
		mProfile = pProfile;	
		name.text = mProfile.Name;
		imageUrl = mProfile.Picture;

		scores.text = mProfile.Score.ToString();

		// The picture is applied only when the request succeeds; on failure the row keeps its
		// current texture.
		FacebookManager.Instance.RequestPicture(pProfile.Id, 64, 64, false,
		                                        delegate(Texture2D texture) {
			FriendPic.renderer.material.mainTexture = texture;},
		                                        delegate (string reason){});
	}


	IEnumerator loadImage()
	{
		WWW www =new WWW(imageUrl.name);
		yield return www;
		FriendPic.GetComponent<SpriteRenderer>().renderer.material.mainTexture = imageUrl;
	}

	public void InvitePressed()
	{

		string[] invite = {mProfile.Id};
		Debug.LogError(mProfile.Id);
		FB.AppRequest("Hey Check This Game",null,null,invite,string.Empty,string.Empty,delegate(FBResult result) {Debug.LogError(result.Text);});
		// The invited id is stored under the PlayerPrefs key inv1, replacing any earlier one.
		PlayerPrefs.SetString("inv1",mProfile.Id);
	}
}
