/*
 * Base for menu panels; PanelHolder finds each one by Type, and SetPrevious sets where back leads.
 */
using UnityEngine;
using System;

public abstract class Panel : MonoBehaviour
{
	public Panels Type;

	public void Hide()
	{
		this.Visible(false);
	}

	public void Show()
	{
		this.Visible(true);
	}

	public abstract void SetPrevious();
}
