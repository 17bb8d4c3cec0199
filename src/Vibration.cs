/*
 * A global vibration on/off flag, on by default, flipped in place and read before the device
 * vibrates.
 */
using UnityEngine;

public static class Vibration
{
	public static bool _vibroOnOff = true;

	public static void Vibrate(long milliseconds)
	{
		Handheld.Vibrate();
	}

	public static void changeValueVibro()
	{
		_vibroOnOff = !_vibroOnOff;
	}
}
