/*
 * Waiting panel; cancel loads MainScene, and back does nothing.
 */
using UnityEngine.SceneManagement;

public class WaitingPanel : Panel
{
	public override void SetPrevious()
	{
	}

	public void CancelBtn_Click()
	{
		SceneManager.LoadScene("MainScene");
	}
}
