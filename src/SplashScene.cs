/*
 * Shows a logo chosen by language and copies saved sound and vibration settings into static flags.
 * After three seconds it loads MainScene.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour
{

    public GameObject engLogo;
    public GameObject ruLogo;

    void Start()
    {
        // Russian, Ukrainian and Belarusian systems get ruLogo, and every other language gets
        // engLogo.
        if (Application.systemLanguage == SystemLanguage.Russian
            || Application.systemLanguage == SystemLanguage.Ukrainian
            || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            ruLogo.SetActive(true);
        }
        else
        {
            engLogo.SetActive(true);
        }

        precacheSound();
        precacheVibro();

        StartCoroutine(WaitNDLoadNextLevel());
    }

    IEnumerator WaitNDLoadNextLevel()
    {
        yield return new WaitForSeconds(3.0f);
        Application.LoadLevel("MainScene");
    }

    void precacheSound()
    {
        // A stored 1 means off and 2 means on. Any other value, including 0 when nothing was
        // saved, leaves the static default unchanged. precacheVibro follows the same rule.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            SoundScript._voiceOnOff = false;
        }
        else if(PlayerPrefs.GetInt("Sound") == 2)
        {
            SoundScript._voiceOnOff = true;
        }
    }
    void precacheVibro()
    {
        if (PlayerPrefs.GetInt("Vibro") == 1)
        {
            Vibration._vibroOnOff = false;
        }
        else if(PlayerPrefs.GetInt("Vibro") == 2)
        {
            Vibration._vibroOnOff = true;
        }
    }
}
