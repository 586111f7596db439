/*
 * Sets up Google Play Games as Unity's Social platform and signs the player in once the network
 * looks usable. Awake configures saved games and activates the platform before any Social call.
 * PingGooglePlayServices either starts a ping or retries itself every 60 seconds, and the ping
 * coroutine then calls the login, which stops trying after repeated failures.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GoogleSystem : MonoBehaviour
{
    /// <summary>
    /// Written only by WaitAndPing: true when the ping finishes, false when it times out.
    /// </summary>
    [HideInInspector]
    public static bool INTERNET_ACCESS = false;

    const string pingAddress = "8.8.8.8";
    bool internetPossiblyAvailable;

    void Awake()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames().Build();

        PlayGamesPlatform.InitializeInstance(config);

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
    }

    int timeToPrintToast = 1;
    public void LoginGooglePlayGamesServices()
    {
        // LoginTimes counts consecutive failed sign-ins and resets to 0 on success; starting from
        // 0, three failures raise it to 3, after which this method no longer attempts
        // authentication.
        if (GamePlayerPref.LoginTimes <= 2)
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    GamePlayerPref.LoginTimes = 0;
                }
                else
                {
                    GamePlayerPref.LoginTimes++;
                }
            });
    }

    public void PingGooglePlayServices()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                internetPossiblyAvailable = true;
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                internetPossiblyAvailable = true;
                break;
            default:
                internetPossiblyAvailable = false;
                if (timeToPrintToast >= 0)
                {
                    timeToPrintToast--;
                }
                break;
        }
        // Without reachability, WaitAndDo calls this method again after 60 seconds, so it keeps
        // polling until a carrier or local network appears.
        if (internetPossiblyAvailable)
        {
            StartCoroutine(WaitAndPing());

        }
        else
        {
            StartCoroutine(WaitAndDo(60));
        }
    }

    IEnumerator WaitAndDo(float time)
    {
        yield return new WaitForSeconds(time);
        PingGooglePlayServices();
    }

    /// <summary>
    /// Checks the ping once per frame for up to 10 seconds of level time; login is attempted
    /// whether the ping finishes or times out.
    /// </summary>
    IEnumerator WaitAndPing()
    {
        float startTime = Time.timeSinceLevelLoad;
        Ping ping = new Ping(pingAddress);
        while (true)
        {
            if (ping.isDone)
            {
                GoogleSystem.INTERNET_ACCESS = true;
                LoginGooglePlayGamesServices();
                yield break;
            }
            else
            {
                if ((Time.timeSinceLevelLoad - startTime) > 10)
                {
                    GoogleSystem.INTERNET_ACCESS = false;
                    break;
                }
            }
            yield return new WaitForEndOfFrame();
        }
        if (!GoogleSystem.INTERNET_ACCESS)
        {
            LoginGooglePlayGamesServices();
        }

    }
}
