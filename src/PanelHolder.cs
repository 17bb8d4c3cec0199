/*
 * Holds the scene's panels and keeps exactly one shown at a time. The holder stores itself
 * statically in Awake and shows the start panel.
 */
using UnityEngine;
using System.Linq;

public class PanelHolder : MonoBehaviour
{
	public Panel[] panels;
	public Panels onSceneStartPanel;
	static PanelHolder Instance;

	public static Panel Current { get; private set; }

	void Awake()
	{
		Instance = this;
		Set(this.onSceneStartPanel);
	}

	/// <summary>
	/// Instance must be set by Awake before this runs. The current panel is hidden, and the first
	/// panel whose Type matches is shown; if none matches, Current becomes null.
	/// </summary>
	public static void Set(Panels value)
	{
		if (Current != null)
		{
			Current.Hide();
		}
		Current = Instance.panels.FirstOrDefault(p => p.Type.Equals(value));
		if (Current != null)
		{
			Current.Show();
		}
	}

	public void ShowPrevious()
	{
		Current.SetPrevious();
	}
}
