using UnityEngine;

/// <summary>
/// Plays the game's sounds. Its scene object is named "SoundManager".
/// </summary>
public class SoundManager : MonoBehaviour {
	public static SoundManager instance = null;
	public AudioSource buttonClick, crash, signalBlink, childHurrah, horn, radio;

	void Awake(){
		instance = this;
	}

	public void ButtonClickSound(){
		buttonClick.Play ();
	}

	public void CrashSound(){
		crash.Play ();
	}

	public void signalBlinkSounds(){
		signalBlink.Play ();
	}

	public void ChildHurrah(){
		childHurrah.Play ();
	}

	public void HornSound(){
		horn.Play ();
	}

	public void HornSoundoff(){
		horn.Stop ();
	}

	// Turns the radio on when it is off and off when it is on.
	public void RadioSounds(){
		if (radio.isPlaying) {
			radio.Stop ();
		} else {
			radio.Play ();
		}
	}
}
