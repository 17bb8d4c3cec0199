/*
 * Hands the scene's sound sources to the scripts: Awake copies each AudioSource set in the scene
 * into the static field that callers play.
 */
using UnityEngine;

public class ButtonClickedSound : MonoBehaviour
{
	public static AudioSource ffSound;
	public static AudioSource fxfSound;
	public static AudioSource SonarSound;
	public static AudioSource TorpedoSound;
	public static AudioSource MinesSound;
	public static AudioSource sdSound;
	public static AudioSource loseSound;
	public static AudioSource winSound;

	public AudioSource ffAudio;
	public AudioSource fxfAudio;
	public AudioSource SonarAudio;
	public AudioSource TorpedoAudio;
	public AudioSource MinesAudio;
	public AudioSource sdAudio;
	public AudioSource loseAudio;
	public AudioSource winAudio;

	void Awake()
	{
		ffSound = ffAudio;
		fxfSound = fxfAudio;
		SonarSound = SonarAudio;
		TorpedoSound = TorpedoAudio;
		MinesSound = MinesAudio;
		sdSound = sdAudio;
		loseSound = loseAudio;
		winSound = winAudio;
	}
}
