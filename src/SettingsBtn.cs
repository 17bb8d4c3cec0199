/*
 * Settings screen buttons. They mirror the static vibration and sound flags onto two objects, flip
 * those flags, save the choice to PlayerPrefs and quit the app.
 */
using UnityEngine;
using UnityEngine.UI;


public class SettingsBtn : MonoBehaviour
{
	public GameObject vibro;
	public GameObject sound;

	void Start()
	{
		
		
		// Each object is shown when its setting is off and hidden when it is on.
		if (Vibration._vibroOnOff == true)
		{
			vibro.SetActive(false);
		}
		else if (Vibration._vibroOnOff == false)
		{
			vibro.SetActive(true);
		}


		if (SoundScript._voiceOnOff == true)
		{
			sound.SetActive(false);
		}
		else if (SoundScript._voiceOnOff == false)
		{
			sound.SetActive (true);
		}

		print (Vibration._vibroOnOff);
		print (SoundScript._voiceOnOff);

	}


	public void soundBtn()
	{
        ToogleSound();
	}

    public void vibroBtn()
    {
        ToogleVibro();
    }

    private void ToogleSound()
    {
        // The flag is flipped first, so the branch below reads the new value; 2 is saved for on
        // and 1 for off.
        SoundScript.changeValueSound();

        if (SoundScript._voiceOnOff == true)
        {
            sound.SetActive(false);
            PlayerPrefs.SetInt("Sound", 2);
        }
        else
        {
            sound.SetActive(true);
            PlayerPrefs.SetInt("Sound", 1);
        }
    }

    private void ToogleVibro()
    {
        Vibration.changeValueVibro();

        if (Vibration._vibroOnOff == true)
        {
            vibro.SetActive(false);
            PlayerPrefs.SetInt("Vibro", 2);
        }
        else
        {
            vibro.SetActive(true);
            PlayerPrefs.SetInt("Vibro", 1);
        }
    }

	public void QuitBtnMethod()
	{
		Application.Quit();
	}

}
