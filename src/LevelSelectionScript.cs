/*
 * Drives the level select screen. Start forces mode 1 and locks every level button at or beyond
 * the unlock count saved for that mode. Picking a level saves it as levelno, shows the loading
 * panel and waits around an interstitial ad. It then loads the gameplay scene for the current
 * mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject levelsLock;
	public SoundManager sound;
	public GameObject lockDialog;
	public GameObject loading;
	public Image loadingbar;
	public string NextSceneName;
	public string ChallengeModeName;
	void Start () {
		// Set before SetLock, so the locks show the progress of the mode the level plays in.
		PlayerPrefs.SetInt("Mode", 1);
		SetLock ();
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 2);
		}
	} 

	void SetLock()
	{
		// The key is per mode, for example Mode1unlocklevelno; a missing key is set to 1, so on
		// first play every child from index 1 up is locked.
		if (PlayerPrefs.HasKey ("Mode" + PlayerPrefs.GetInt ("Mode") + "unlocklevelno") == false) {
			PlayerPrefs.SetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "unlocklevelno", 1);
		}
		// With an unlock value of 3 and 10 lock children, children 3 to 9 are shown and children 0
		// to 2 stay as they are.
		for (int i = PlayerPrefs.GetInt ("Mode" + PlayerPrefs.GetInt ("Mode") + "unlocklevelno"); i < levelsLock.transform.childCount; i++) {
			levelsLock.transform.GetChild (i).gameObject.SetActive (true);
		}
	}
	public void LevelSelect (int levelnum)
	{
		sound.ButtonClickSound ();
		PlayerPrefs.SetInt ("levelno", levelnum);
		loading.SetActive (true);
		StartCoroutine (DelayLoadLevel ());
	}
	IEnumerator DelayLoadLevel()
	{
		yield return new WaitForSeconds (0.15f);
		AdsManager.instance.ShowInterstitial_FB ();
		yield return new WaitForSeconds (0.3f);
		LevelLoad ();
	}

	void LevelLoad()
	{
		// Modes 1 and 2 load NextSceneName; any other saved mode loads ChallengeModeName.
		if (PlayerPrefs.GetInt ("Mode") == 2 || PlayerPrefs.GetInt ("Mode") == 1) {
			SceneManager.LoadScene (NextSceneName);
		} else {
			SceneManager.LoadScene (ChallengeModeName);
		}
		
	}

	public void LockClicked()
	{
		sound.ButtonClickSound();
		lockDialog.SetActive (true);
	}

	public void LockDialogeOkBtn (GameObject obj)
	{
		sound.ButtonClickSound();
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		lockDialog.SetActive (false);
	}


	public void Start (GameObject obj)
	{
		sound.ButtonClickSound();
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
	}


	IEnumerator loadlevel()
	{
		yield return new WaitForSeconds (0.02f);
		// The bar fills by 0.01 every 0.02 s. Image clamps fillAmount to 1, so after about 100
		// steps the exact check passes and the next build index loads.
		if (loadingbar.fillAmount != 1) {
			loadingbar.fillAmount += 0.01f;
			StartCoroutine (loadlevel());
		} else {
			StopAllCoroutines ();
			Application.LoadLevel (Application.loadedLevel + 1);
		}
	}
	public void BackClicked(string sceneName)
	{
		sound.ButtonClickSound ();
		SceneManager.LoadScene (sceneName);
	}
}
