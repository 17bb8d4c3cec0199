/*
 * Controls the skill help panel. Awake caches child 0 as the help view and child 1 as the clocks
 * into static fields, then fills the localised skill names. Closing the help shows the pause
 * button and, one second later, sets InGameController.permissionCollider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelAboutSkills : MonoBehaviour
{

    public static GameObject abSkills;
    public static GameObject clocks;
    public GameObject pauseBtn;

    public Text Mines;
    public Text Torpedo;
    public Text FthxFth;
    public Text FxF;
    public Text Sonar;

    private void Awake()
    {
        // These are static so turnClocksON and turnClocksOff work without a reference, but only
        // after some instance's Awake has run.
        abSkills = gameObject.transform.GetChild(0).gameObject;
        clocks = gameObject.transform.GetChild(1).gameObject;

        Mines.text = Localisation.GetString("Mines");
        Torpedo.text = Localisation.GetString("Torpedo");
        Sonar.text = Localisation.GetString("Sonar");
        FthxFth.text = Localisation.GetString("5x5");
        FxF.text = Localisation.GetString("4x4");
    }
    public void nextBtnClick()
    {
        abSkills.SetActive(false);
        pauseBtn.SetActive(true);
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);
        InGameController.permissionCollider = true;
    }

    public static void turnClocksON()
    {
        clocks.SetActive(true);
    }

    public static void turnClocksOff()
    {
        clocks.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && abSkills.activeSelf)
        {
            nextBtnClick();
        }

        // While the help is open, the pause button is forced off every frame.
        if (abSkills.activeSelf)
        {
            pauseBtn.SetActive(false);
        }
    }
}
