/*
 * Wraps Unity's Social API with Google Play Games as its backend. Start must run first, because it
 * activates the platform that the static calls rely on. SignIn authenticates the user and then
 * loads achievements only to log how many came back. The unlock methods report progress only while
 * the local user is authenticated and quietly do nothing otherwise. The public constants are the
 * achievement ids that callers pass in.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class AchievementController : MonoBehaviour
{


    private static AchievementController instance;
    PlayServicesHandler handler;

    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Each id passed to the unlock methods must match an achievement id registered with the game
    /// service.
    /// </summary>
    public const string A_KILLEDFIRSTENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_FIRST_ENEMY";
    public const string A_KILLED5ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_5_ENEMIES";
    public const string A_KILLED10ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_10_ENEMIES";
    public const string A_KILLED20ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_20_ENEMIES";
    public const string A_KILLED50ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_50_ENEMIES";
    public const string A_KILLED100ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_100_ENEMIES";
    public const string A_KILLED250ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_250_ENEMIES";
    public const string A_KILLED500ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_500_ENEMIES";
    public const string FIRST_GUN_BOUGHT = "YOUR_ACHIEVEMENT_ID_FIRST_GUN_BOUGHT";
    public const string ALL_GUN_BOUGHT = "YOUR_ACHIEVEMENT_ID_ALL_GUN_BOUGHT";

    // Use this for initialization
    void Start()
    {

        instance = this;
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes PlayGamesPlatform the Social.Active implementation, so Social.localUser,
        // ReportProgress and the achievements UI all go to Play Games from then on.
        PlayGamesPlatform.Activate();


    }

    public static void SignIn()
    {
        try
        {
            // Authenticate returns at once; the lambda runs later, when the service answers, and
            // then starts a second asynchronous load of achievements.
            Social.localUser.Authenticate((bool success) =>
            {

                Debug.Log("Authenticated");
                Social.LoadAchievements(achievements =>
                {
                    if (achievements.Length > 0)
                    {
                        Debug.Log("Got " + achievements.Length + " achievement instances");
                        Debug.Log("My achievements:\n");

                    }
                    else
                        Debug.Log("No achievements returned");
                });
            });

        }
        catch (UnityException e)
        {
            // Only a UnityException thrown while the calls are being started is caught here; the
            // callbacks run after this method has returned, outside the try.
            Debug.Log("achievements unlock error");
        }
    }

    public static void UnlockAchievement(string id)
    {
        try
        {
            // When the user is not authenticated, nothing is reported or queued, so an unlock made
            // before sign-in is lost unless it is reported again later.
            if (Social.localUser.authenticated)
            {
                // Social.ReportProgress takes progress as a percentage double, so 100 marks the
                // achievement complete.
                Social.ReportProgress(id, 100, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("UnlockAchievement");
                    }
                    else
                    {
                        Debug.Log("UnlockAchievementfailed");
                    }
                });

            }
        }
        catch (UnityException e)
        {
            Debug.Log("achievements unlock error");
        }
    }

    public static void UnlockIncrementalAchievement(string id, int count)
    {
        try
        {
            if (Social.localUser.authenticated)
            {
                // count goes to ReportProgress unchanged as the progress value, with no conversion
                // here; for example, a count of 5 is reported as 5.0.
                Social.ReportProgress(id, count, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("UnlockAchievement");
                    }
                    else
                    {
                        Debug.Log("UnlockAchievementfailed");
                    }
                });

            }
        }
        catch (UnityException e)
        {
            Debug.Log("achievements unlock error");
        }
    }


    public static void DisplayAchievement()
    {

        // Opens the service's achievements screen; no authentication check is made first.
        Social.ShowAchievementsUI();

    }

    /// <summary>
    /// Returns the authentication state at call time. When the user is signed in, it also starts an
    /// asynchronous achievements load whose result is only logged, and the return does not wait for
    /// that load.
    /// </summary>
    public static bool IsLoggedIn()
    {
        if (Social.localUser.authenticated)
        {
            Social.LoadAchievements(achievements =>
            {
                if (achievements.Length > 0)
                {
                    Debug.Log("Got " + achievements.Length + " achievement instances");
                    Debug.Log("My achievements:\n");

                }
                else
                    Debug.Log("No achievements returned");
            });


        }
        return Social.localUser.authenticated;
    }
}
