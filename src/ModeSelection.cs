/*
 * Mode selection screen. Start sets Mode to 0 if it is missing and hides each mode's lock once
 * enough levels are unlocked in that mode. The mode buttons save a mode number and load the named
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ModeSelection : MonoBehaviour {

	public SoundManager sound;
	public GameObject LockedDialoge;
	public GameObject classicModeLock ;
	public GameObject challengeModeLock ;
	void Start () {
		if (PlayerPrefs.HasKey ("Mode") == false) {
			PlayerPrefs.SetInt ("Mode", 0);
		}
		SetLock ();
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
		}
	} 

	void SetLock()
	{
		// GetInt returns 0 for a missing key, so each lock stays until the matching mode has 6 or
		// more unlocked levels; both tests mean at least 6.
		if (PlayerPrefs.GetInt("Mode" + 1 + "unlocklevelno") >= 6)
		{
			classicModeLock.SetActive (false);
		}
		if (PlayerPrefs.GetInt("Mode" + 2 + "unlocklevelno") > 5)
		{
			challengeModeLock.SetActive (false);
		}
	}
	public void ClassicMode(string sceneName)
	{
		sound.ButtonClickSound ();
		// ClassicMode saves mode 2 and ChallengeMode saves mode 1.
		PlayerPrefs.SetInt ("Mode", 2);
		SceneManager.LoadScene(sceneName);
	}

	public void ChallengeMode(string sceneName)
	{ 
		sound.ButtonClickSound ();
		PlayerPrefs.SetInt ("Mode", 1);
		SceneManager.LoadScene(sceneName);
	}
	public void Locked(string locktext)
	{ 
		sound.ButtonClickSound ();
		LockedDialoge.SetActive (true);
		LockedDialoge.transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = locktext;
	}
	public void LockedOk()
	{ 
		sound.ButtonClickSound ();
		LockedDialoge.SetActive (false);
	}
	public void Back(string sceneName)
	{
		sound.ButtonClickSound ();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
	}
}
