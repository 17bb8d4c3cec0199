/// <summary>
/// Game-type choice: campaign leads to mission selection and classic to mode selection, both as
/// PvE.
/// </summary>
public class GameTypeSelectionPanel : Panel
{
	public void CampaignButton_Click()
	{
		Level.Type = GameType.PvE;
		PanelHolder.Set(Panels.MissionChoosing);
	}

	public void ClassicButton_Click()
	{
		Level.Type = GameType.PvE;
		PanelHolder.Set(Panels.GameModeChoosing);
	}

	public override void SetPrevious()
	{
		PanelHolder.Set(Panels.MainMenu);
	}
}
