/*
 * A grid marker whose MarkType makes exactly one of its five flags true. Hide and Show switch its
 * visibility through Visible.
 */
using UnityEngine;

[System.Serializable]
public class Mark : MonoBehaviour
{
	public MarkType Type;

	public bool Miss { get { return this.Type.Equals(MarkType.Miss); } }

	public bool Mine { get { return this.Type.Equals(MarkType.Mine); } }
	public bool Sonar { get { return this.Type.Equals(MarkType.Sonar); } }
	public bool Warning { get { return this.Type.Equals(MarkType.Warning); } }
	public bool Wound { get { return this.Type.Equals(MarkType.Wound); } }

	public void Hide()
	{
		this.Visible(false);
	}
	public void Show()
	{
		this.Visible(true);
	}
}
