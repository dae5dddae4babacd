/*
 * Shows a Unity Ads rewarded video and reports how it ended to the linked GameManager;
 * ShowRewardedVideo starts playback and HandleShowResult receives the result once the ad closes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

    public GameManager Gamemanager;

    [SerializeField]
    string gameID = "YOUR_GAME_ID";

    public void ShowRewardedVideo()
    {

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show("rewardedVideo", options);
    }
    void HandleShowResult(ShowResult result)
    {
        // A skipped video only logs, so GameManager is told only about finished and failed ads.
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            Gamemanager.OkVideo();

        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            Gamemanager.FailedVideo();
        }
    }
}
