using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using GooglePlayGames;

public class GameManager : MonoBehaviour
{
    public bool gameStarted;
    public int score;
    public int crystalScore;
    public int allCrystals;

    [Header("UI")]
    public Text scoreText;
    public Text crystalText;
    public Button startGameBtn;
    public Button videoRewardBtn;
    public GameObject messageNote;

    [Header("Animation")]
    public Animator anim;
    public Animator camAnim;

    public CharController character;

    void Start()
    {
        // Social.localUser is the Play Games user from here on.
        PlayGamesPlatform.Activate();
        FindObjectOfType<BallShop>().LoadBalls();
        GetCrystalScore();
    }

    public void StartGame()
    {
        gameStarted = true;
        startGameBtn.gameObject.SetActive(false);
        videoRewardBtn.gameObject.SetActive(false);
    }

    public void IncreaseScore(int amount)
    {
        score += amount;
        scoreText.text = score.ToString();
    }

    /// <summary>
    /// Ends the round once: a fallen ball calls it every frame, so a call after the end does nothing. The
    /// round's crystals join the saved total.
    /// </summary>
    public void Endgame()
    {
        if (!gameStarted)
            return;

        gameStarted = false;
        allCrystals += crystalScore;
        PlayerPrefs.SetInt("CrystalScore", allCrystals);
        crystalScore = 0;
        GetCrystalScore();
        FindObjectOfType<AdMob>().ShowInterstitialAd();
    }

    public void GetCrystalScore()
    {
        allCrystals = PlayerPrefs.GetInt("CrystalScore");
        crystalText.text = allCrystals.ToString();
        FindObjectOfType<BallShop>().crystalTextShop.text = allCrystals.ToString();
    }

    public void ShopEnter()
    {
        BallShop ballShop = FindObjectOfType<BallShop>();
        ballShop.inShop = true;
        ballShop.topBar.SetActive(true);
        ballShop.backMenuBtn.SetActive(true);
        ballShop.StartShop();
    }

    public void ShopExit()
    {
        BallShop ballShop = FindObjectOfType<BallShop>();
        ballShop.inShop = false;
        ballShop.topBar.SetActive(false);
        ballShop.backMenuBtn.SetActive(false);
        // StartShop left every ball on; only the chosen one stays.
        ballShop.ActivateBalls();
    }

    public void AnalyticsTracker(string ballName)
    {
        Analytics.CustomEvent("Ball bought: " + ballName);
    }
}
