/*
 * Main-menu controller that loads level progress from PlayerPrefs once per process, handles the
 * back key, and shows or dismisses the quit dialog. The static fields survive scene reloads.
 * Because of that, the level array is read only on the first Awake, and campaignMode can ask the
 * next Start to open the campaign view.
 */
using UnityEngine;
using Crosspromo;

public class PrecacheManager : MonoBehaviour {
	public static int[] levelPassedPrefs = new int[50];
	public static bool firstLogin = false;
	public static bool campaignMode = false;

	public GameObject quitGame, mainMenu;
	public MainMenuPanel prevMethod;
	public GameObject gamesPanel;
	public ButtonController buttonController;
    public RateGamePlusLocalisation rate;

	// Use this for initialization
	
	void Awake () {
		if (!firstLogin)
			precachePlayerPrefs();
		CheckCurrPosition();
	}

	void Start(){
		buttonController.BackButtonPressed += ButtonController_BackButtonPressed;
		if (campaignMode){
			prevMethod.CampaginButton_Click();
			campaignMode = false;
		}
	}
	
	// Called on the back key when no ad is open
	void ButtonController_BackButtonPressed () {
		// The back key opens the quit dialog from the main menu, steps back from sub-menus, or
		// closes the games panel.
		if (mainMenu.activeSelf && !gamesPanel.activeSelf) {
			exitBtn_Click();
		}
		else if (!mainMenu.activeSelf && !gamesPanel.activeSelf) {
			prevMethod.SetPrevious();
		}
        else if (gamesPanel.activeSelf)
        {
            gamesPanel.SetActive(false);
            rate.startScript();
        }
    }

	void precachePlayerPrefs(){
		firstLogin = true;
		for (int i = 0; i < levelPassedPrefs.Length; i++) {
			// Reads the keys "0" to "49". A missing key reads as 0.
			levelPassedPrefs[i] = PlayerPrefs.GetInt(i.ToString());
		}
	}

	void CheckCurrPosition(){
		for (int i = 0; i < levelPassedPrefs.Length; i++) {
			// Marks the first entry that equals 0 or 4 as 4, then stops. For example, [3,3,0,0]
			// becomes [3,3,4,0].
			if (levelPassedPrefs[i] == 0 || levelPassedPrefs[i] == 4){
				levelPassedPrefs[i] = 4;
				break;
			}
		}
	}

	public void exitBtn_Click(){
		quitGame.SetActive(true);

		AppodealAds.Unity.Api.Appodeal.hide(16);
	}

	public void exitBtnNo_Click(){
		quitGame.SetActive(false);
		AppodealAds.Unity.Api.Appodeal.show(16);
	}
}
