/*
 * Runs once when the game-over panel starts and sets up the win or lose screen from
 * PvEManager._winner. A loss vibrates and plays the lose sound if those settings are on, and hides
 * every star. A win vibrates, plays the win sound, saves the stars for campaign levels, and shows
 * as many stars and lines as were earned. Both outcomes leave InGameController in game-over mode.
 * The buttons reset those flags and reach their scene through the same ad-then-load coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;

public class GameOverPanel : Panel
{
	public GameObject nextLevelBtn;
	public GameObject restartBtn;

	public GameObject _win;
	public GameObject _lose;
	public GameObject Loading;

	public List<GameObject> FillLines = new List<GameObject>();
	public List<GameObject> FillStars = new List<GameObject>();
	IEnumerator Start()
	{
		if (PvEManager._winner == "bot")
		{
			if (Vibration._vibroOnOff)
			{
				Vibration.Vibrate(100);
			}
			_lose.SetActive(true);
			if (SoundScript._voiceOnOff)
			{
				ButtonClickedSound.loseSound.Play();
			}
			foreach (GameObject i in FillLines)
			{
				i.SetActive(false);
			}
			foreach (GameObject i in FillStars)
			{
				i.SetActive(false);
			}
			InGameController.gameMode = false;
			InGameController.gameOverMode = true;
		}
		else
		{
			_win.SetActive(true); if (Vibration._vibroOnOff)
			{
				Vibration.Vibrate(100);
			}
			if (SoundScript._voiceOnOff)
			{
				ButtonClickedSound.winSound.Play();
			}
			// Saved only for campaign levels with at least one star, under a zero-based key: level
			// 3 writes key "2" and levelPassedPrefs[2]. Any earlier value for that level is
			// replaced.
			if (PvEManager.stars > 0 && Level.currLevel > 0)
			{
				PlayerPrefs.SetInt((Level.currLevel - 1).ToString(), PvEManager.stars);
				PrecacheManager.levelPassedPrefs[Level.currLevel - 1] = PvEManager.stars;
			}
			// Only 1, 2 or 3 stars change the visuals; any other count leaves the lines and stars
			// as they are in the scene.
			if (PvEManager.stars == 1)
			{
				FillLines[0].SetActive(true);
				FillStars[0].SetActive(true);
				FillLines[1].SetActive(false);
				FillStars[1].SetActive(false);
				FillLines[2].SetActive(false);
				FillStars[2].SetActive(false);
			}
			else if (PvEManager.stars == 2)
			{
				FillLines[0].SetActive(true);
				FillStars[0].SetActive(true);
				FillLines[1].SetActive(true);
				FillStars[1].SetActive(true);
				FillLines[2].SetActive(false);
				FillStars[2].SetActive(false);
			}
			else if (PvEManager.stars == 3)
			{
				FillLines[0].SetActive(true);
				FillStars[0].SetActive(true);
				FillLines[1].SetActive(true);
				FillStars[1].SetActive(true);
				FillLines[2].SetActive(true);
				FillStars[2].SetActive(true);
			}
			InGameController.gameMode = false;
			InGameController.gameOverMode = true;
		}

		// Level 0 is a quick game; at level 0 or the last campaign level a win hides the next-level
		// button and moves restart into its place.
		if (Level.currLevel == 0 && PvEManager._winner == "player")
		{
			nextLevelBtn.SetActive(false);
			restartBtn.transform.position = nextLevelBtn.transform.position;
		}
		else if (Level.currLevel == PrecacheManager.levelPassedPrefs.Length && PvEManager._winner == "player")
		{
			nextLevelBtn.SetActive(false);
			restartBtn.transform.position = nextLevelBtn.transform.position;
		}
		else
		{
			yield return true;
		}

		yield return null;
	}

	public void NextLvlBtn_Click()
	{
		InGameController.gameMode = false;
		InGameController.gameOverMode = false;
		// The level number rises before the mission is loaded by that number; stars are not reset
		// here.
		Level.currLevel++;
		MissionFactory.Load(Level.currLevel);
		Level.Type = GameType.PvE;
		StartCoroutine(LoadGameScene("GameScene"));
	}

	public void ExtitBtn_Click()
	{
		InGameController.gameMode = false;
		InGameController.gameOverMode = false;
		Level.currLevel = 0;
		// Leaving to the menu clears both the level and the star count.
		PvEManager.stars = 0;
		StartCoroutine(LoadGameScene("MainScene"));
	}

	public void RestartBtn_Click()
	{
		InGameController.gameMode = false;
		InGameController.gameOverMode = false;
		// Restart reloads the scene without loading a mission again, so the current mission setup
		// is kept.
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

	public override void SetPrevious()
	{
		throw new NotSupportedException();
	}
}
