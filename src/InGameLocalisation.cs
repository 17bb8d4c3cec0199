using UnityEngine;
using UnityEngine.UI;

public class InGameLocalisation : MonoBehaviour
{
	public static Text ololo;
	public static Image lala;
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
		ololo = GameObject.FindGameObjectWithTag("SkillTxt").GetComponent<Text>();
		lala = GameObject.FindGameObjectWithTag("Oblozhka").GetComponent<Image>();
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
	public static void ChangeTxtSkill(string txt)
	{
		switch (txt) 
		{
		case "AoE5x5AsyncAbility":
			InGameLocalisation.ololo.text = Localisation.GetString("5x5");
			InGameLocalisation.lala.color = new Color(1f,1f,1f,1f);
			break;
		case "AoE4x4Ability":
			InGameLocalisation.ololo.text = Localisation.GetString("4x4");
			InGameLocalisation.lala.color = new Color(1f,1f,1f,1f);
			break;
		case "TorpedoAbility":
			InGameLocalisation.ololo.text = Localisation.GetString("Torpedo");
			InGameLocalisation.lala.color = new Color(1f,1f,1f,1f);
			break;
		case "SonarAbility":
			InGameLocalisation.ololo.text = Localisation.GetString("Sonar");
			InGameLocalisation.lala.color = new Color(1f,1f,1f,1f);
			break;
		case "MinesAbility":
			InGameLocalisation.ololo.text = Localisation.GetString("Mines");
			InGameLocalisation.lala.color = new Color(1f,1f,1f,1f);
			break;
		case "NoneSkill":
			InGameLocalisation.ololo.text = Localisation.GetString("NoneSkill");
			InGameLocalisation.lala.color = new Color(1f,1f,1f,1f);
			break;
		case "prost":
			InGameLocalisation.ololo.text = " ";
			InGameLocalisation.lala.color = new Color(1f,1f,1f,0f);
			break;
		}
	}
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
