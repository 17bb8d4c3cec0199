/// <summary>
/// Game-wide enums: PvE is the only game type, PanelHolder matches Panels values against
/// Panel.Type, and MarkType's numbers are explicit.
/// </summary>
public enum GameType
{
	PvE
}

public enum Panels
{
	None,
	MainMenu,
	GameModeChoosing,
	MissionChoosing,
	WaitingForOponent,
	MenuSettings,
	QPlaze,
	GameOver,
	Pause,
	Prepare
}

public enum MarkType
{
	Mine = 0,
	Miss = 1,
	Sonar = 2,
	Warning = 3,
	Wound = 4
}
