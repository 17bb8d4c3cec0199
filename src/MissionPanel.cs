/*
 * Starts a campaign mission whose number is read from the clicked button's child text, but only if
 * that level is unlocked.
 */
using AppodealAds.Unity.Api;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionPanel : Panel
{
	public GameObject Loading;

	public void Mission_Click(GameObject mission)
	{
		String m = mission.GetComponentInChildren<Text>().text;
		InGameLocalisation.textSkill = true;
		// The text must parse as an integer or int.Parse throws; currLevel is set even if the
		// level turns out locked.
		Level.currLevel = int.Parse(m);
		// Unlocked means a nonzero entry one below the number: button "4" checks
		// levelPassedPrefs[3].
		if (PrecacheManager.levelPassedPrefs[Level.currLevel-1] != 0)
		{
			MissionFactory.Load(int.Parse(m));
			Level.Type = GameType.PvE;
			PrecacheManager.campaignMode = true;
			StartCoroutine(LoadGameScene());
		}
	}

	IEnumerator LoadGameScene()
	{
		Loading.SetActive(true);
		yield return new WaitForSeconds(0.5F);
		if (Appodeal.isLoaded(1))
		{
			Appodeal.show(1);
		}
		yield return new WaitForSeconds(0.2F);
		SceneManager.LoadScene("GameScene");
	}

	public override void SetPrevious()
	{
		PanelHolder.Set(Panels.MainMenu);
	}
}
