/*
 * Runs the main menu. A splash shows for the first three seconds, an inspector flag can wipe the
 * saved prefs at Start, and Escape or the exit button toggles an exit dialog. Play loads the next
 * scene in build order, and the remaining buttons call into AdsManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScipt : MonoBehaviour {
	public SoundManager sound;
	public GameObject splash;
	public bool deleteAllPrefs;
	public GameObject exitDialoge;
	bool exitAdsOnce;
	void Start(){
		exitAdsOnce = false;
		StartCoroutine (splashdisable ());
		if (deleteAllPrefs)
			PlayerPrefs.DeleteAll ();
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!exitDialoge.activeSelf) {
				sound.ButtonClickSound ();
				if (!exitAdsOnce) {
					exitAdsOnce = true;
				}
				exitDialoge.SetActive (true);
			} else {
				exitDialoge.SetActive (false);
			}
		}
	}

	IEnumerator splashdisable()
	{
		splash.SetActive (true);
		yield return new WaitForSeconds(3);
		splash.SetActive (false);
	}

	public void ExitBtn ()
	{
		sound.ButtonClickSound();
		AdsManager.instance.ShowAppLovin ();
		exitDialoge.SetActive (true);
	}

	public void ExitYes()
	{
		Application.Quit ();
	}

	public void ExitNo()
	{
		sound.ButtonClickSound ();
		exitDialoge.SetActive (false);
	}

	public void buttonUnPress (GameObject obj)
	{
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	public void PlayClicked (GameObject obj)
	{
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		sound.ButtonClickSound();
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
		// LoadScene completes only at the end of the frame, so this ad call still runs.
		AdsManager.instance.ShowAppLovin ();
	}




	public void MoreApps (GameObject obj)
	{
		sound.ButtonClickSound();
		AdsManager.instance.MoreApps ();
	}
	public void feedBack (GameObject obj)
	{
		sound.ButtonClickSound();
		AdsManager.instance.RateUs ();
	}
}
