/*
 * Shows one social-network friend as an invitable entry. loadData shows the first name and starts
 * a download of the picture into the sprite. InvitePressed sends an app request through FB and
 * stores the friend's id.
 */
using UnityEngine;
using System.Collections;
using Facebook;

public class InviteAbleFriend : MonoBehaviour
{
    public Profile mProfile;
    public GameObject FriendPic;
    public TextMesh name;
    string imageUrl;
    static FacebookDelegate mg;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void loadData(Profile pProfile)
    {
        mProfile = pProfile;
        name.text = mProfile.FirstName;
        imageUrl = mProfile.ImageUrl;
        StartCoroutine("loadImage");
    }
    IEnumerator loadImage()
    {
        var www = new WWW(imageUrl);
        yield return www;
        // The sprite covers the whole downloaded texture, with its pivot at the centre.
        Sprite image = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
        FriendPic.GetComponent<SpriteRenderer>().sprite = image;
    }
    public void InvitePressed()
    {
        string[] invite = { mProfile.Id };
        Debug.LogError(mProfile.Id);
        FB.AppRequest("Hey Check This Game", null, null, invite, string.Empty, string.Empty, result =>
        {
            Debug.LogError(result.Text);
        });
        // Each press overwrites the single "inv1" key, so only the most recently invited id is
        // kept.
        PlayerPrefs.SetString("inv1", mProfile.Id);
    }
}
