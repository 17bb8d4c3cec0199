/*
 * Shows one mission button's progress from PrecacheManager.levelPassedPrefs. Start caches children
 * by fixed index before showing anything, so the prefab's child order is a contract: 0 is the
 * mission number Text, 1 to 3 are the filled, half-filled and empty cell backgrounds, and 4 is the
 * star group holding the left, centre, right and big stars. showStars then switches on the objects
 * that match the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionStars : MonoBehaviour
{
    private Text currMission;
    private int missionNumberFArray;

    private GameObject filledCell;
    private GameObject halfFilledCell;
    private GameObject nonFilledCell;

    private GameObject stars;

    private GameObject leftStar;
    private GameObject centerStar;
    private GameObject rightStar;
    private GameObject bigStar;

    void Start()
    {
        PrecacheAll();
        showStars();
    }

    void PrecacheAll()
    {
        MissionNumberFArray();
        precacheCells();
        precacheStars();
    }

    void MissionNumberFArray()
    {
        currMission = gameObject.transform.GetChild(0).GetComponent<Text>();
        // Mission numbers start at 1 and the array at 0, so a label of "3" reads entry 2;
        // int.Parse throws if the label is not a plain integer.
        missionNumberFArray = int.Parse(currMission.text) - 1;
    }

    void precacheCells()
    {
        filledCell = gameObject.transform.GetChild(1).gameObject;
        halfFilledCell = gameObject.transform.GetChild(2).gameObject;
        nonFilledCell = gameObject.transform.GetChild(3).gameObject;
    }

    void precacheStars()
    {
        stars = gameObject.transform.GetChild(4).gameObject;

        leftStar = stars.transform.GetChild(0).gameObject;
        centerStar = stars.transform.GetChild(1).gameObject;
        rightStar = stars.transform.GetChild(2).gameObject;
        bigStar = stars.transform.GetChild(3).gameObject;
    }

    void showStars()
    {
        // 0 means not tried, 1 to 3 give that many small stars on a half-filled cell, and 4 gives
        // the big star on a filled cell; any other value shows nothing. Objects are only switched
        // on here, never off, so the rest keep their prefab state.
        switch (PrecacheManager.levelPassedPrefs[missionNumberFArray])
        {
            case 0:
                ActivateNotTryedStar();
                break;
            case 1:
                ActivateOneStar();
                break;
            case 2:
                ActivateTwoStars();
                break;
            case 3:
                ActivateThreeStars();
                break;
            case 4:
                ActivateBigStar();
                break;
        }
       
    }

    void ActivateOneStar()
    {
        ActivateSmallStar(leftStar, true);
        ActivateSmallStar(centerStar, false);
        ActivateSmallStar(rightStar, false);
        halfFilledCell.SetActive(true);
    }

    void ActivateTwoStars()
    {
        ActivateSmallStar(leftStar, true);
        ActivateSmallStar(centerStar, true);
        ActivateSmallStar(rightStar, false);
        halfFilledCell.SetActive(true);
    }

    void ActivateThreeStars()
    {
        ActivateSmallStar(leftStar, true);
        ActivateSmallStar(centerStar, true);
        ActivateSmallStar(rightStar, true);
        halfFilledCell.SetActive(true);
    }

    void ActivateBigStar()
    {
        bigStar.SetActive(true);
        filledCell.SetActive(true);
    }

    void ActivateNotTryedStar()
    {
        nonFilledCell.SetActive(true);
    }

    void ActivateSmallStar(GameObject star, bool state)
    {
        // Each small star has two children: the first is shown when the star is earned, the second
        // when it is not.
        star.transform.GetChild(0).gameObject.SetActive(state);
        star.transform.GetChild(1).gameObject.SetActive(!state);
    }

    void ActivateCell(GameObject active, GameObject disabled, GameObject disabledTwo)
    {
        active.SetActive(true);
        disabled.SetActive(false);
        disabledTwo.SetActive(false);
    }
}
