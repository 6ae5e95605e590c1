using UnityEngine;

/// <summary>
/// Counts down the time limit of the level being played, entry levelno-1 of levelMin and levelSec.
/// </summary>
public class TimeerScript : MonoBehaviour {
	public int[] levelMin;
	public float[] levelSec;
	public int min;
	public float sec;
	bool counting;

	void Start(){
		int level = PlayerPrefs.GetInt ("levelno");
		// With no level being played there is no limit, so nothing counts.
		counting = level >= 1 && level <= levelMin.Length;
		if (counting) {
			min = levelMin [level - 1];
			sec = levelSec [level - 1];
		}
	}

	void Update(){
		if (!counting || !Constants.starttime || Constants.gameOver)
			return;
		sec -= Time.deltaTime;
		if (sec <= 0 && min > 0) {
			min--;
			sec += 60;
		} else if (sec <= 0) {
			sec = 0;
			counting = false;
			GameCompleteScript.instance.TimeUp ();
		}
	}
}
