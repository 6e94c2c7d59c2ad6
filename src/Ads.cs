/*
 * Plays a Unity Ads rewarded video and pays a fixed crystal reward into the GameManager's saved
 * total only when the video is watched to the end; the gameManager reference found in Awake is
 * used by both methods.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Ads : MonoBehaviour
{
    GameManager gameManager;
    public int rewardCrystal;
    public GameObject CompleteMessage;
    void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    public void ShowRewardedAd()
    {
        // Only a video that is ready pauses play and hides the start button; HandleShowResult
        // shows the button again whatever the result.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            gameManager.gameStarted = false;
            gameManager.startGameBtn.gameObject.SetActive(false);
            // The result comes back later through HandleShowResult, which is why the game stays
            // paused until then.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }


    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                CompleteMessage.SetActive(true);
                gameManager.anim.SetTrigger("message");
                // crystalScore carries the reward: set to rewardCrystal, added to allCrystals,
                // saved under CrystalScore, and reset to zero only after GetCrystalScore has run
                // with it, e.g. allCrystals 40 and rewardCrystal 25 saves 65.
                gameManager.crystalScore = rewardCrystal;
                gameManager.allCrystals += gameManager.crystalScore;
                PlayerPrefs.SetInt("CrystalScore", gameManager.allCrystals);
                gameManager.startGameBtn.gameObject.SetActive(true);
                gameManager.GetCrystalScore();
                gameManager.crystalScore = 0;
                // Hiding the reward button after a finished video means it cannot start another
                // one; skipped or failed videos leave it visible.
                gameManager.videoRewardBtn.gameObject.SetActive(false);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                gameManager.startGameBtn.gameObject.SetActive(true);
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                gameManager.startGameBtn.gameObject.SetActive(true);
                break;
        }
    }
}
