/*
 * Level-complete screen. On start it stops the music, pauses the game and, outside Challenge Mode,
 * adds a 1500 win reward to the saved cash. Its buttons load the main menu, the next level or the
 * same level again.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameCompletehanlder : MonoBehaviour {
	int t;
	GameObject buttonClick;
	public Text userCashText;
	void Awake()
	{
		buttonClick = GameObject.Find("buttonclick");
	}
    void Start()
    {

		GameObject.Find("BgMusic").GetComponent<AudioSource>().Stop();
        Time.timeScale = 0f;
		if(Application.loadedLevelName!="Challenge Mode")
		{
			GetLevelWinPrice(1500);
		}
		
    }
    public void Home()
    {
        Application.LoadLevel("MainMenu");

    }
    public void Next()
    {
        // The time scale is 0 while this screen is up, so it must be reset before the next level
        // runs.
        Time.timeScale = 1;
       int totalLevels= PlayerPrefs.GetInt("totalLevels",1);
		buttonClick.GetComponent<AudioSource>().Play();
			if(t==10)
			{
				Application.LoadLevel("MainMenu");
			}
			// The scene name comes from the saved totalLevels, for example Level4 when it is 4.
			Application.LoadLevel("Level"+totalLevels);
		
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
    }
    public void restart()
    {
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1;
		buttonClick.GetComponent<AudioSource>().Play();
    }
	void GetLevelWinPrice(int cashPrice)
	{
		// Shows only the reward, not the new total; the default 500 plus 1500 saves 2000.
		userCashText.text = string.Empty+cashPrice;
			int cash = PlayerPrefs.GetInt("UserCash",500);
			cash = cash + cashPrice;
			PlayerPrefs.SetInt("UserCash",cash);
	}

}
