/*
 * Main menu buttons: three open other panels through PanelHolder and one quits; Awake keeps the
 * app running in the background.
 */
using UnityEngine;

public class MainMenuPanel : Panel
{
	void Awake()
	{
		Application.runInBackground = true;
	}

	public void FastGameButton_Click()
	{
		PanelHolder.Set(Panels.GameModeChoosing);
	}

	public void SettingsButton_Click()
	{
		PanelHolder.Set(Panels.MenuSettings);
	}

	public void CampaginButton_Click()
	{
		// Campaign opens mission selection directly.
		PanelHolder.Set(Panels.MissionChoosing);
		Debug.Log("i'm working");
	}

	public void ExitGameButton_Click()
	{
		Application.Quit();
	}

	public override void SetPrevious()
	{
		PanelHolder.Current.SetPrevious();
	}
}
