/*
 * Localises the in-game interface: Start finds three shared UI elements by tag, stores them in
 * static fields and fills the inspector-assigned texts with strings from Localisation. The static
 * methods then swap the skill label and the turn label by key, so they need Start to have run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameLocalisation : MonoBehaviour
{
	/// <summary>
	/// Static so the static methods can reach them without an instance; if several instances run
	/// Start, the last one sets them.
	/// </summary>
	public static Text SkillText;
	public static Image SkillBackground;
	public static Text ShipsNdTurn;
	public Text Auto;
	public Text Play;
	public Text Win;
	public Text Lose;
	public Text QMainMenu;
	public Text Yes;
	public Text No;
	public static bool textSkill = false;
	void Start()
	{
		// FindGameObjectWithTag returns null when no active object has the tag, and GetComponent
		// would then throw, so each tag must exist in the scene.
		SkillText = GameObject.FindGameObjectWithTag("SkillTxt").GetComponent<Text>();
		SkillBackground = GameObject.FindGameObjectWithTag("Oblozhka").GetComponent<Image>();
		ShipsNdTurn = GameObject.FindGameObjectWithTag("SNT").GetComponent<Text>();
		Auto.text = Localisation.GetString("Auto");
		Play.text = Localisation.GetString("Play");
		Win.text = Localisation.GetString("Win");
		Lose.text = Localisation.GetString("Lose");
		QMainMenu.text = Localisation.GetString("ExitToMenu");
		Yes.text = Localisation.GetString("Yes");
		No.text = Localisation.GetString("No");
		ShipsNdTurn.text = Localisation.GetString("PlaceShips");
	}
	/// <summary>
	/// A known ability name shows its label over an opaque background; "prost" blanks the text and
	/// makes the background fully transparent; any other name changes nothing.
	/// </summary>
	public static void ChangeTxtSkill(string txt)
	{
		switch (txt) 
		{
		case "AoE5x5AsyncAbility":
			InGameLocalisation.SkillText.text = Localisation.GetString("5x5");
			InGameLocalisation.SkillBackground.color = new Color(1f,1f,1f,1f);
			break;
		case "AoE4x4Ability":
			InGameLocalisation.SkillText.text = Localisation.GetString("4x4");
			InGameLocalisation.SkillBackground.color = new Color(1f,1f,1f,1f);
			break;
		case "TorpedoAbility":
			InGameLocalisation.SkillText.text = Localisation.GetString("Torpedo");
			InGameLocalisation.SkillBackground.color = new Color(1f,1f,1f,1f);
			break;
		case "SonarAbility":
			InGameLocalisation.SkillText.text = Localisation.GetString("Sonar");
			InGameLocalisation.SkillBackground.color = new Color(1f,1f,1f,1f);
			break;
		case "MinesAbility":
			InGameLocalisation.SkillText.text = Localisation.GetString("Mines");
			InGameLocalisation.SkillBackground.color = new Color(1f,1f,1f,1f);
			break;
		case "NoneSkill":
			InGameLocalisation.SkillText.text = Localisation.GetString("NoneSkill");
			InGameLocalisation.SkillBackground.color = new Color(1f,1f,1f,1f);
			break;
		case "prost":
			InGameLocalisation.SkillText.text = " ";
			InGameLocalisation.SkillBackground.color = new Color(1f,1f,1f,0f);
			break;
		}
	}
	/// <summary>
	/// An unknown key leaves the label as it was.
	/// </summary>
	public static void ChangeShipsNdTurnTxt(string txt)
	{
		switch (txt) 
		{
		case "YourMove":
			InGameLocalisation.ShipsNdTurn.text = Localisation.GetString("YourTurn");
			break;
		case "CompMove":
			InGameLocalisation.ShipsNdTurn.text = Localisation.GetString("CompTurn");
			break;
		case "PlaceShips":
			InGameLocalisation.ShipsNdTurn.text = Localisation.GetString("PlaceShips");
			break;
		}
	}
}
