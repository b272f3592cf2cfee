/*
 * Holds game-wide static state and loads it from, or saves it to, PlayerPrefs.
 */
using UnityEngine;
public class Global : MonoBehaviour {

	[System.NonSerialized]
	public static bool showTutorial = true;
	[System.NonSerialized]
	public static int bestScore;
	[System.NonSerialized]
	public static int tutorialCounter;

	[System.NonSerialized]
	public static int MAX_TUTORIAL_COUNT = 3;

	/// <summary>
	/// The value -1 means no id is known yet, and PostData then registers the device.
	/// </summary>
	[System.NonSerialized]
	public static int userId=-1;

	public static void loadGameData()
	{
		bestScore = PlayerPrefs.GetInt ("Score", 0);
		tutorialCounter = PlayerPrefs.GetInt ("tutorialCounter", 0);
		// Stored counts 0, 1 and 2 show the tutorial and are saved as 1, 2 and 3; from 3 on, it
		// stays hidden.
		if (tutorialCounter < MAX_TUTORIAL_COUNT) {
			showTutorial = true;
			tutorialCounter++;
			PlayerPrefs.SetInt("tutorialCounter",tutorialCounter);
			PlayerPrefs.Save();
		}
		else{
			showTutorial = false;
		}

	}

	public static void saveGameData()
	{
		// Only ever raises the stored best score.
		if(bestScore>PlayerPrefs.GetInt("Score"))
			PlayerPrefs.SetInt("Score",bestScore);
		
		PlayerPrefs.SetInt("tutorialCounter",tutorialCounter);
		
		PlayerPrefs.Save();
	}

    public virtual void Main()
    {

    }


}
