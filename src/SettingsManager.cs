/*
 * Drives the settings menu for graphics quality, sound and Google Play sign-in, keeping choices in
 * PlayerPrefs. On start it reads the saved quality and sound keys and replays the matching button
 * handler. That keeps the button states, quality level and audio object in line with the stored
 * values. Each handler disables its own button, enables the alternatives and writes the setting
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using GooglePlayGames;

public class SettingsManager : MonoBehaviour
{
    [Header("GrahpicsBtn")]
    public Button lowGraphicBtn;
    public Button mediumGraphicBtn;
    public Button highGraphicBtn;

    [Header("Sound")]
    public Button soundOnBtn;
    public Button soundOffBtn;
    public GameObject audioManager;

    [Header("GooglePlayLogin")]
    public Button googlePlayLoginBtn;
    public Text googlePlayConnectedText;
    public Color connectedColor;
    public Color disconnectedColor;

    [Header("Other Settings")]
    public Button fpsDisplayBtn;


    void Start()
    {
        CheckGraphicsBtn();
        CheckSoundBtn();
         
    }


    void CheckSoundBtn()
    {
        // A missing key reads as 0, so sound defaults to on; only 1 means off.
        int sound = PlayerPrefs.GetInt("Sound");

        if (sound == 1)
        {
            OnSoundOffBtn();
        }
        else
        {
            OnSoundOnBtn();
        }
    }


    void CheckGraphicsBtn()
    {
        // An unset key reads as 0, so a first run applies low quality; values outside 0 to 2 match
        // no branch and change nothing.
        int graphic = PlayerPrefs.GetInt("GraphicSetting");


        if(graphic == 0)
        {
            OnLowGraphicBtn();
            print("Last Low Quality Settings was detected");
        }

        else if (graphic == 1)
        {
            OnMediumGraphicBtn();
            print("Last Medium Quality Settings was detected");
        }

        else if (graphic == 2)
        {
            OnHighGraphicBtn();
            print("Last High Quality Settings was detected");
        }


    }


#region  GrahpicsBtn
    public void OnLowGraphicBtn()
    {
        // Index 0 is the first entry in the project's quality list; true applies expensive changes
        // immediately.
        QualitySettings.SetQualityLevel(0, true);
        lowGraphicBtn.interactable = false;

        int quality = QualitySettings.GetQualityLevel();
        print("Changed Quality:" + quality);

        mediumGraphicBtn.interactable = true;
        highGraphicBtn.interactable = true;

        // Stores the level read back from QualitySettings, which CheckGraphicsBtn maps to a button
        // at next start.
        PlayerPrefs.SetInt("GraphicSetting", quality);

        Analytics.CustomEvent("Quality: Low");

    }

    public void OnMediumGraphicBtn()
    {
        QualitySettings.SetQualityLevel(1, true);
        mediumGraphicBtn.interactable = false;

        int quality = QualitySettings.GetQualityLevel();
        print("Changed Quality:" + quality);

        lowGraphicBtn.interactable = true;
        highGraphicBtn.interactable = true;

        PlayerPrefs.SetInt("GraphicSetting", quality);

        Analytics.CustomEvent("Quality: Medium");

    }

    public void OnHighGraphicBtn()
    {
        QualitySettings.SetQualityLevel(2, true);
        highGraphicBtn.interactable = false;

        int quality = QualitySettings.GetQualityLevel();
        print("Changed Quality:" + quality);

        lowGraphicBtn.interactable = true;
        mediumGraphicBtn.interactable = true;

        PlayerPrefs.SetInt("GraphicSetting", quality);

        Analytics.CustomEvent("Quality: High");

    }


#endregion

#region SettingsBtn

    public void OnSoundOnBtn()
    {
        soundOnBtn.interactable = false;
        soundOffBtn.interactable = true;
        audioManager.SetActive(true);

        // Deleting the key makes it read 0 again, which CheckSoundBtn treats as sound on.
        PlayerPrefs.DeleteKey("Sound");
    }

    public void OnSoundOffBtn()
    {
        soundOffBtn.interactable = false;
        soundOnBtn.interactable = true;
        audioManager.SetActive(false);

        PlayerPrefs.SetInt("Sound", 1);
    }

#endregion

#region SocialSettings

    /// <summary>
    /// Opens an external channel page and logs an analytics event for the press.
    /// </summary>
    public void YouTubeLinkBtn()
    {
        Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID");
        Analytics.CustomEvent("YouTubeLinkBtn Press");

    }


    public void TwitterLinkBtn()
    {
        Application.OpenURL("https://twitter.com/example_account");
        Analytics.CustomEvent("TwitterLinkBtn Press");

    }



#endregion

#region GooglePlayLogin


    public void OnGooglePlayLoginBtn()
    {

        // Works as a toggle: signs out when authenticated, otherwise starts sign-in.
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {


            PlayGamesPlatform.Instance.SignOut();
            CheckGoogleLogin();
           
        }


        else
        {



            // CheckGoogleLogin runs whatever the success flag is, so the label shows the state
            // after the attempt.
            Social.localUser.Authenticate((bool success) =>
            {

                CheckGoogleLogin();
            });
        }

    }



    /// <summary>
    /// Colours the login button and sets its label from the current authentication state.
    /// </summary>
    public void CheckGoogleLogin()
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            googlePlayLoginBtn.GetComponent<Image>();
            googlePlayLoginBtn.image.color = connectedColor;
            googlePlayConnectedText.text = "connected";

        }

        else
        {
            googlePlayLoginBtn.GetComponent<Image>();
            googlePlayLoginBtn.image.color = disconnectedColor;
            googlePlayConnectedText.text = "disconnected";


        }

    }

#endregion

}
