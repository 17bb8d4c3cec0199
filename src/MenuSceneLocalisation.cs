/*
 * Fills the menu's mode, difficulty, yes/no and quit-question labels once at scene start, each
 * Text taking Localisation.GetString for its key; the texts are not refreshed later, so a language
 * change appears only after the scene starts again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq.Expressions;

public class MenuSceneLocalisation : MonoBehaviour
{
    public Text FGame;
    public Text CGame;
    public Text AGame;
    public Text ClGame;

    public Text Ez;
    public Text Norm;
    public Text Hard;
    public Text Yes;
    public Text No;

    public Text QLeaveGame;

	void Start ()
    {
        FGame.text = Localisation.GetString("FastGame");
        CGame.text = Localisation.GetString("Company");
        AGame.text = Localisation.GetString("AdvancedGame");
        ClGame.text = Localisation.GetString("ClassicGame");
        Ez.text = Localisation.GetString("Easy");
        Norm.text = Localisation.GetString("Normal");
        Hard.text = Localisation.GetString("Hard");
        Yes.text = Localisation.GetString("Yes");
        No.text = Localisation.GetString("No");
        QLeaveGame.text = Localisation.GetString("CloseGame");
    }

}
