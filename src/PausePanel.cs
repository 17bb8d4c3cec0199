/*
 * Pause menu: exit and restart use the ad-then-load pattern, and continue returns to the panel
 * shown before pausing.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;

public class PausePanel : Panel
{
	public Panel LastPanel;
	public GameObject Loading;

	public void ExtitBtn_Click()
	{
		InGameController.gameMode = false;
		InGameController.gameOverMode = false;
		// Only exit clears textSkill; restart keeps it.
		InGameLocalisation.textSkill = false;
		StartCoroutine(LoadGameScene("MainScene"));
	}

	public void RestartBtn_Click()
	{
		InGameController.gameMode = false;
		InGameController.gameOverMode = false;
		StartCoroutine(LoadGameScene("GameScene"));
	}

	IEnumerator LoadGameScene(string sceneName)
	{
		Loading.SetActive(true);
		yield return new WaitForSeconds(0.5F);
		if (Appodeal.isLoaded(1))
		{
			Appodeal.show(1);
		}
		yield return new WaitForSeconds(0.2F);
		SceneManager.LoadScene(sceneName);
	}

	public void ContinueBtn_Click()
	{
		// With no LastPanel, None is requested; unless some panel has that type, Current becomes
		// null and all panels stay hidden.
		Panels prevPanel = LastPanel == null ? Panels.None : LastPanel.Type;
		PanelHolder.Set(prevPanel);
	}

	public override void SetPrevious()
	{
		throw new NotSupportedException();
	}
}
