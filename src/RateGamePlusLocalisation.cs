/*
 * Localises the rate-the-game prompt and shows its panel on every third counted call. Once the
 * player taps Yes, the panel stops appearing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateGamePlusLocalisation : MonoBehaviour
{

    public Text rategamePlox;
    public Text btnYes;
    public Text btnNo;

    void Awake()
    {
        // localisation
        rategamePlox.text = Localisation.GetString("RateGamePLOX");
        btnYes.text = Localisation.GetString("Yes");
        btnNo.text = Localisation.GetString("No");


        rateCheck = PlayerPrefs.GetInt("Rate");
        ratedONot = PlayerPrefs.GetString("Rated");
    }

    /// <summary>
    /// The field is static, so only the first startScript call in each app run is counted, even
    /// across scene loads.
    /// </summary>
    public static bool onetimeCheck = true;

    //alert windows
    private int rateCheck;
    private string ratedONot;
    public GameObject RateGamePanel;

    public void startScript()
    {
        if (onetimeCheck)
        {
            checkRate();
        }

    }

    void checkRate()
    {
        onetimeCheck = false;
        rateCheck = rateCheck + 1;
        PlayerPrefs.SetInt("Rate", rateCheck);
        // For example, a stored Rate of 2 becomes 3, and 3 % 3 is 0, so the panel shows. It shows
        // again at 6, 9 and so on, until Rated is "yes".
        if (rateCheck % 3 == 0 && ratedONot != "yes")
        {
            
            RateGamePanel.SetActive(true);
            
        }
    }

    public void YesButton()
    {
        PlayerPrefs.SetString("Rated", "yes");
        Application.OpenURL("market://details?id=com.SyveTo.seabattle");
    }

    public void NoButton()
    {
        RateGamePanel.SetActive(false);
    }
}
