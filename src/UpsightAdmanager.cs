/*
 * Sets up Upsight with the Android token and secret at start and keeps its object across scene
 * loads. It sends an app-open request at start and again whenever the app resumes, and it sends
 * content requests for named placements.
 */
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour {

    public string androidAppToken;
    public string androidAppSecret;
    public string iosAppToken;
    public string iosAppSecret;

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
        Upsight.init(androidAppToken, androidAppSecret, null);

        Upsight.requestAppOpen();
	}

    public  void SendContentRequest(string placement)
    {
        Upsight.sendContentRequest(placement, true, true, null);
        Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : " + placement);
    }


    void OnApplicationPause(bool pauseStatus)
    {
        // A false pauseStatus means the app is resuming.
        if (!pauseStatus)
        {
            Upsight.requestAppOpen();
        }
    }
	// Update is called once per frame
	void Update () {
       
	}
}
