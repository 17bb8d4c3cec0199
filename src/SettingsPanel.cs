/*
 * Settings panel whose back action goes to the main menu.
 */
using UnityEngine;

public class SettingsPanel : Panel
{
	public override void SetPrevious()
	{
		PanelHolder.Set(Panels.MainMenu);
	}
}
