/*
 * Ship-placement panel with four actions raised as events through Invoke by button id. Awake
 * stores the first three buttons' resting positions and exposes the first three children
 * statically. Each time the panel is enabled, every button starts below its resting spot and
 * slides up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreparingPanel : Panel
{
	public static GameObject rotateBtn;
	public static GameObject autoBtn;
	public static GameObject playBtn;
	Button[] _buttons;
	Vector3[] _corButtons = new Vector3[3];

	public PreparingPanel()
	{

	}

	void Awake()
	{
		this._buttons = this.GetComponentsInChildren<Button>();
		// Both loops need exactly three Button children: Awake reads three, and OnEnable indexes
		// _corButtons for every button.
		for (int i = 0; i < this._corButtons.Length; i++)
		{
			this._corButtons[i] = this._buttons[i].transform.position;
		}

		rotateBtn = gameObject.transform.GetChild(0).gameObject;
		autoBtn = gameObject.transform.GetChild(1).gameObject;
		playBtn = gameObject.transform.GetChild(2).gameObject;
	}
	public event Action RemoveShips;
	public event Action Rotate;
	public event Action AutoLocate;
	public event Action Play;
	public void Invoke(int btnID)
	{
		// Ids 0 to 3 map to RemoveShips, Rotate, AutoLocate and Play, and any other id throws. The
		// delegates are read at call time, so later subscribers are included.
		Action[] fn = { this.RemoveShips, this.Rotate, this.AutoLocate, this.Play };
		if (fn[btnID] != null)
			fn[btnID]();
	}

	public void ForButtons(Action<IEnumerable<Button>> action)
	{
		action(this._buttons);
	}

	void OnEnable()
	{
		for (int i = 0; i < this._buttons.Length; i++)
		{
			Button btn = this._buttons[i];
			var cur = this._corButtons[i];
			// Button i starts 6 + i units lower, so button 0 drops by 6 and button 2 by 8, giving
			// a staggered slide.
			Vector3 st = cur - new Vector3(0, 6 + i);
			btn.PositionV(st);
			btn.SmoothMove(cur, new TransitionConfig(5, null));
		}
	}

	public override void SetPrevious()
	{
		throw new NotSupportedException();
	}
}
