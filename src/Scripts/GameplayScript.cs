/*
 * Drives a level: Start clears the static end flags and shows only the bus numbered by SelectedBus
 * (1 if unset), while Update, in Challenge Mode only, counts the time limit down and passes what
 * remains to the challenge script each frame until the game ends. ShowGameComplete unlocks the
 * next level only from the highest unlocked one below 7: finishing Level3 with totalLevels 3
 * stores 4.
 */
using UnityEngine;

public class GameplayScript : MonoBehaviour {
	/// <summary>
	/// Static, so they outlive a scene load until the next Start clears them.
	/// </summary>
	public static bool isGameComplete;
	public static bool isGameOver;
	public GameObject[] buses;
	public GameObject[] checkPoints;
	public GameObject gameButtons;
	public GameObject gameCompleteDialogue;
	public GameObject gameOverDialogue;
	public float timeLimit;
	int checkPointNumber;
	float timeLeft;
	void Start () {
		isGameComplete = false;
		isGameOver = false;
		timeLeft = timeLimit;
		int selectedBus = PlayerPrefs.GetInt("SelectedBus",1);
		for(int i=0;i<buses.Length;i++)
		{
			buses[i].SetActive(i+1==selectedBus);
		}
	}
	void Update () {
		if(Application.loadedLevelName=="Challenge Mode"&&isGameComplete==false&&isGameOver==false)
		{
			timeLeft = timeLeft-Time.deltaTime;
			FindObjectOfType<ChalllengeModeScript>().ChallengeComplete(timeLeft);
		}
	}
	public void changecheckPoint()
	{
		checkPointNumber++;
		if(checkPointNumber<checkPoints.Length)
		{
			checkPoints[checkPointNumber].SetActive(true);
		}
	}
	public void HideGameButtons()
	{
		gameButtons.SetActive(false);
	}
	public void ShowGameOver()
	{
		isGameOver = true;
		gameOverDialogue.SetActive(true);
	}
	public void ShowGameComplete()
	{
		isGameComplete = true;
		string level = Application.loadedLevelName;
		if(level.StartsWith("Level"))
		{
			int levelNumber = int.Parse(level.Substring(5));
			if(levelNumber==PlayerPrefs.GetInt("totalLevels",1)&&levelNumber<7)
			{
				PlayerPrefs.SetInt("totalLevels",levelNumber+1);
			}
		}
		gameCompleteDialogue.SetActive(true);
	}
}
