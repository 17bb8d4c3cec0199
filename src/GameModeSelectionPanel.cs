/*
 * Lets the player pick a difficulty and then start a classic or advanced mission. Every difficulty
 * button and text gets a shared grayscale material except the clicked one, whose index is
 * remembered. The start buttons set the static level state, load the mission, write the chosen
 * difficulty, show an interstitial ad if one is ready and then load GameScene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameModeSelectionPanel : Panel
{
	public List<Image> buttonBackground;
	public List<Text> buttonText;

	public Shader blackNWhite;
	/// <summary>
	/// Index into buttonBackground, mapped to Easy, Normal or Hard in LoadMission, so the list
	/// order must follow that order.
	/// </summary>
	private int _lastClickedInd;
	private int _lastTextClicked;
	private Material _grayMaterial;

	public GameObject Loading;

	void OnEnable()
	{
		// Each time the panel is shown, the selection resets to the first button.
		this.DifficultyButton_Click(buttonBackground[0]);
	}

	public void DifficultyButton_Click(Image sender)
	{
		if (_grayMaterial == null)
			_grayMaterial = new Material(blackNWhite);
		Text txt = sender.gameObject.transform.GetComponentInChildren<Text>();
		this.buttonBackground.ForEach(btn => btn.material = _grayMaterial);
		this.buttonText.ForEach(text => text.material = _grayMaterial);
		sender.material = null;
		txt.material = null;
		// The sender must be in buttonBackground; otherwise IndexOf gives -1 and the array lookup
		// in LoadMission throws.
		_lastClickedInd = this.buttonBackground.IndexOf(sender);
	}

	public void ClassicButton_Click()
	{
		Level.Type = GameType.PvE; Level.currLevel = 0; InGameLocalisation.textSkill = false;
		LoadMission("Classic");
	}

	public void AdvancedButton_Click()
	{
		Level.Type = GameType.PvE; Level.currLevel = 0; InGameLocalisation.textSkill = true;
		LoadMission("Advanced");
	}

	void LoadMission(string mission)
	{
		MissionFactory.Load(mission);
		string[] arr = new string[] { "Easy", "Normal", "Hard" };
		MissionFactory.Current.Difficulty = arr[_lastClickedInd];
		StartCoroutine(LoadGameScene());
	}

	IEnumerator LoadGameScene()
	{
		Loading.SetActive(true);
		// The pause lets the loading overlay show before the ad; without a loaded ad the scene
		// still loads after the second pause.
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
