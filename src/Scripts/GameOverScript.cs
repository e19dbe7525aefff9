/*
 * Level-failed screen. It stops the music, pauses time, shows a reward of 0 and plays one ad,
 * preferring the Unity Ads "video" placement and otherwise using the interstitial from
 * GoogleMobileAdsDemoScript. Home and Restart set the time scale back to 1 before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class GameOverScript : MonoBehaviour {
    public Text cashText;
	GameObject buttonClick;
	void Awake()
	{
		buttonClick = GameObject.Find("buttonclick");
	}
    private void Start()
    {
        GameObject.Find("BgMusic").GetComponent<AudioSource>().Stop();
        Time.timeScale = 0f;
        GetLevelFailPrice(0);
		if(Advertisement.IsReady("video"))
		{
			Advertisement.Show("video");
		}
		else
		{
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
    }

	
    public void Home()
    {
        Time.timeScale = 1;
		buttonClick.GetComponent<AudioSource>().Play();
		Application.LoadLevel("MainMenu");

    }
    public void Restart()
    {
		buttonClick.GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
	void GetLevelFailPrice(int price)
	{
		cashText.text =string.Empty+price;
	}
}
