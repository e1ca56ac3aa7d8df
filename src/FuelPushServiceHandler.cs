/*
 * Bridges to a Java MainActivity class through JNI: Start keeps the object across scenes and,
 * through the object tagged FuelServiceManager, calls AppResume to stop the native service, while
 * AppExit passes that class a notification delay in milliseconds.
 */
using UnityEngine;

public class FuelPushServiceHandler : MonoBehaviour {
	public static AndroidJavaObject fuelPushServiceApi;
    
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);		
		AndroidJNI.AttachCurrentThread();
		
		GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppResume();//App is Opned Again So Terminate Service to store app kill time
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void AppExit(int timeToNotify){//called on application pause
	
        // Both 0 and -1000 become -2000, so such inputs reach Java as -2000000 after the multiply
        // by 1000.
        if (timeToNotify == 0 || timeToNotify == -1000) {
            timeToNotify = -2000;
        }


		Debug.Log("timeToNotify  * 1000"+Constant.timeToNotify);
		 using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
				var activity = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");
				// The second argument works out to 3600 * 24 = 86400.
				activity.CallStatic("appExit",  timeToNotify * 1000, 3600*24, string.Empty, string.Empty, string.Empty);												
				activity.Dispose();
            }
        }
	}  
	
   public void AppResume() {
	  	using(var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
    		using(var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
    		 		var activity = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");
					activity.CallStatic("StopService");												
					activity.Dispose();
   			 }
   		 }
   }
   
      void OnApplicationQuit(){       
          Debug.Log("in game OnApplicationQuit");         
      } 
    	
}
