/*
 * A global sound on/off flag that is flipped in place and read before sounds play.
 */
using UnityEngine;

public static class SoundScript
{
	public static bool _voiceOnOff = true;

	public static void changeValueSound()
	{
		_voiceOnOff = !_voiceOnOff;
	}
}
