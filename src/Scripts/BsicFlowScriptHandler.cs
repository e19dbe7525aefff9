/*
 * Drives the main menu. On start it reads saved preferences from PlayerPrefs, paints each settings
 * row's sprite from them, and applies the quality level and background music. The left and right
 * arrow handlers cycle each setting and write the new value to PlayerPrefs at once, while an
 * in-memory counter keeps step so the next click knows the current option. Start also counts menu
 * visits to decide when to show the rating prompt and the instruction box. The remaining handlers
 * open or close dialogs, switch scenes, or show interstitial ads through
 * GoogleMobileAdsDemoScript.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class BsicFlowScriptHandler : MonoBehaviour {
	public GameObject ExitDialogue;
	public GameObject RateusDialogue;
	public bool isBackClicked;
	int SteerCounter;
	int MetricsCounter;
	int QualityCounter;
	int SoundCounter;
	Image Steeroption;
	Image MetricsOPtion;
	Image QualityOPtions;
	Image SoundOptions;
	GameObject settingMenu;
	public GameObject LockDialogue;
	public GameObject LockButton;
	public GameObject Instructionbox;
	void Awake()
	{
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		// GameObject.Find only returns active objects, so these lookups must run while the
		// settings menu is still active; the menu is hidden only afterwards, and later handlers
		// reuse the cached Image references.
		Steeroption = GameObject.Find("Steer").GetComponent<Image>();
		MetricsOPtion = GameObject.Find("metric").GetComponent<Image>();
		QualityOPtions = GameObject.Find("Quality").GetComponent<Image>();
		SoundOptions = GameObject.Find("SOund").GetComponent<Image>();
		settingMenu = GameObject.Find("SettingMenu");
		settingMenu.SetActive(false);
	}
	void Start () {
		SteerCounter = PlayerPrefs.GetInt("Controllers",1);
		MetricsCounter = PlayerPrefs.GetInt("Metrics",1);
		// Saved Quality uses 1 high, 2 medium, 3 low: saved 2 gives 1 + (2 % 3) = 3, saved 3 gives
		// 1 + (1 % 3) = 2, and saved 1 gives 1 + 0 = 1.
		QualityCounter = 1 + (4 - PlayerPrefs.GetInt("Quality",1)) % 3; // counter 1 high, 2 low, 3 medium
		SoundCounter = PlayerPrefs.GetInt("Music",1);
		int instructionCount=PlayerPrefs.GetInt("Instruction",1);
		int rateDialogCount=PlayerPrefs.GetInt("ShowRateDialog",1);
		// AlreadyRated defaults to 0 and becomes 1 only after the rate button opens the store
		// page.
		int alreadyRated =PlayerPrefs.GetInt("AlreadyRated");
		// The count starts at 1 and rises by one each time this menu starts, so the prompt appears
		// on the 2nd, 4th, 6th and later even visits until the player rates.
		if(alreadyRated==0 && rateDialogCount%2==0)
		{
			rateDialogue();
		}
		// The box is activated on the first three menu visits (counts 1, 2 and 3) and hidden six
		// seconds later by HideInstruction; from the fourth visit the stored count is 4 and it is
		// not activated.
		if(instructionCount<=3)
		{
			Instructionbox.SetActive(true);
			Invoke("HideInstruction",6f);
			instructionCount++;
			PlayerPrefs.SetInt("Instruction",instructionCount);
		}
		rateDialogCount= rateDialogCount+1;
		PlayerPrefs.SetInt("ShowRateDialog",rateDialogCount);

		// This runs after the counters are loaded, so sprites, quality level and music match the
		// saved values.
		enableControls();
		// The lock button is hidden only when the saved totalLevels equals exactly 7.
		if(PlayerPrefs.GetInt("totalLevels",1)==7)
		{
			LockButton.SetActive(false);
		}
	}
	void ShowChartboost()
	{
	}
	void HideInstruction()
	{
		Instructionbox.SetActive(false);
	}
	void Update () {
		// On Android the back button arrives as Escape, so pressing it opens the exit confirmation
		// together with an interstitial.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ExitDialogue.SetActive(true);
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
	}
	public void rightButtonSteerOPtion()
	{
		// The sprite and saved value are chosen from the counter's old value, and the counter
		// changes only at the end, so the two separate checks never both fire in one click.
		if(SteerCounter==1)
		{
			PlayerPrefs.SetInt("Controllers",2);
			Steeroption.sprite = Resources.Load<Sprite>("tiltOption"); 
		}
		if(SteerCounter==2)
		{
			PlayerPrefs.SetInt("Controllers",1);
			Steeroption.sprite = Resources.Load<Sprite>("buttonoption"); 
		}
		if(SteerCounter==1)
		{
			SteerCounter=2;
		}
		else
		{
			SteerCounter--;
		}
	}
	/// <summary>
	/// Same toggle between stored values 1 and 2 as the right arrow; with two options, both
	/// directions give the same result.
	/// </summary>
	public void leftButtonSteerOPtion()
	{
		if(SteerCounter==1)
		{
			PlayerPrefs.SetInt("Controllers",2);
			Steeroption.sprite = Resources.Load<Sprite>("tiltOption"); 
		}
		else if(SteerCounter==2)
		{
			PlayerPrefs.SetInt("Controllers",1);
			Steeroption.sprite = Resources.Load<Sprite>("buttonoption"); 
		}
		if(SteerCounter==2)
		{
			SteerCounter=1;
		}
		else
		{
			SteerCounter++;
		}
	}
	/// <summary>
	/// Metrics toggles between 1 (kph sprite) and 2 (mph sprite), following the same pattern as the
	/// steering arrows.
	/// </summary>
	public void rightButtonMetricsOPtion()
	{
		if(MetricsCounter==1)
		{
			PlayerPrefs.SetInt("Metrics",2);
			MetricsOPtion.sprite = Resources.Load<Sprite>("mph");
		}
		if(MetricsCounter==2)
		{
			PlayerPrefs.SetInt("Metrics",1);
			MetricsOPtion.sprite = Resources.Load<Sprite>("kph");
		}
		if(MetricsCounter==1)
		{
			MetricsCounter=2;
		}
		else
		{
			MetricsCounter--;
		}
	}
	public void leftButtonMetricsOPtion()
	{
		if(MetricsCounter==1)
		{
			PlayerPrefs.SetInt("Metrics",2);
			MetricsOPtion.sprite = Resources.Load<Sprite>("mph");
		}
		else if(MetricsCounter==2)
		{
			PlayerPrefs.SetInt("Metrics",1);
			MetricsOPtion.sprite = Resources.Load<Sprite>("kph");
		}
		if(MetricsCounter==2)
		{
			MetricsCounter=1;
		}
		else
		{
			MetricsCounter++;
		}
	}

	/// <summary>
	/// In counter order (1 high, 3 medium, 2 low) this arrow steps high → medium → low → high,
	/// saving Quality 2, 3 or 1 and applying Unity levels 2, 1 or 3. Example: counter 1 saves
	/// Quality 2, applies level 2 and moves the counter to 3.
	/// </summary>
	public void rightButtonQualityOPtion()
	{ 
		if(QualityCounter==1)
		{
			PlayerPrefs.SetInt("Quality",2);
			QualityOPtions.sprite = Resources.Load<Sprite>("medium");
			QualitySettings.SetQualityLevel(2); 
		}
		if(QualityCounter==3)
		{
			PlayerPrefs.SetInt("Quality",3);
			QualityOPtions.sprite = Resources.Load<Sprite>("low");
			QualitySettings.SetQualityLevel(1);
		}
		if(QualityCounter==2)
		{
			PlayerPrefs.SetInt("Quality",1);
			QualityOPtions.sprite = Resources.Load<Sprite>("high");
			QualitySettings.SetQualityLevel(3);
		}
		if(QualityCounter==1)
		{
			QualityCounter=3;
		}
		else
		{
			QualityCounter--;
		}
	}
	/// <summary>
	/// Steps the other way, high → low → medium → high. Example: counter 3 (medium) saves Quality
	/// 1, applies level 3 and wraps the counter to 1.
	/// </summary>
	public void leftButtonQualityOPtion()
	{
		if(QualityCounter==1)
		{
			PlayerPrefs.SetInt("Quality",3);
			QualityOPtions.sprite = Resources.Load<Sprite>("low");
			QualitySettings.SetQualityLevel(1);
		}
		else if(QualityCounter==2)
		{
			PlayerPrefs.SetInt("Quality",2);
			QualityOPtions.sprite = Resources.Load<Sprite>("medium");
			QualitySettings.SetQualityLevel(2);
		}
		else if(QualityCounter==3)
		{
			PlayerPrefs.SetInt("Quality",1);
			QualityOPtions.sprite = Resources.Load<Sprite>("high");
			QualitySettings.SetQualityLevel(3);
		}
		if(QualityCounter==3)
		{
			QualityCounter=1;
		}
		else
		{
			QualityCounter++;
		}
	}


	/// <summary>
	/// Music 1 means on and 2 means off; the change is heard immediately because the BgMusic source
	/// is stopped or played here.
	/// </summary>
	public void rightButtonSoundOPtion()
	{
		if(SoundCounter==1)
		{
			PlayerPrefs.SetInt("Music",2);
			SoundOptions.sprite = Resources.Load<Sprite>("off");
			GameObject.Find("BgMusic").GetComponent<AudioSource>().Stop();
		}
		if(SoundCounter==2)
		{
			PlayerPrefs.SetInt("Music",1);
			SoundOptions.sprite = Resources.Load<Sprite>("on");
			GameObject.Find("BgMusic").GetComponent<AudioSource>().Play();
		}
		if(SoundCounter==1)
		{
			SoundCounter=2;
		}
		else
		{
			SoundCounter--;
		}
	}
	public void leftButtonSoundOPtion()
	{
		if(SoundCounter==1)
		{
			PlayerPrefs.SetInt("Music",2);
			SoundOptions.sprite = Resources.Load<Sprite>("off");
			GameObject.Find("BgMusic").GetComponent<AudioSource>().Stop();
		}
		else if(SoundCounter==2)
		{
			PlayerPrefs.SetInt("Music",1);
			SoundOptions.sprite = Resources.Load<Sprite>("on");
			GameObject.Find("BgMusic").GetComponent<AudioSource>().Play();
		}
		if(SoundCounter==2)
		{
			SoundCounter=1;
		}
		else
		{
			SoundCounter++;
		}
	}
	public void playButtonClicked()
	{
		Application.LoadLevel("Bus Selection");
	}
	public void settingButtonClicked()
	{
		settingMenu.SetActive(true);

	}
	public void crossButtonClicked()
	{
		settingMenu.SetActive(false);
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	public void MoreAppsClicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		RateusDialogue.SetActive(false);
	}
	public void rateDialogue()
	{
		RateusDialogue.SetActive(true);
	}
	public void rateBUttonClicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.city.car.stunt.crazy.challenge");
		PlayerPrefs.SetInt("AlreadyRated",1);
		RateusDialogue.SetActive(false);
	}
	public void YesButtonClicked()
	{
		Application.Quit();
	}
	public void NoButtoonClicked()
	{
		ExitDialogue.SetActive(false);
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	public void notNowButtonClicked()
	{
		RateusDialogue.SetActive(false);
	}
	/// <summary>
	/// Career saves mode 0 and Challenge saves mode 1; any other name leaves the saved mode
	/// unchanged, and the bus selection scene loads in every case.
	/// </summary>
	public void modebuttonClicked(string name)
	{
		if(name == "Career")
		{
			PlayerPrefs.SetInt("mode",0);
		}
		else if (name == "Challenge")
		{
			PlayerPrefs.SetInt("mode",1);
		}
		Application.LoadLevel("Bus Selection");
	}

	/// <summary>
	/// Only records Challenge mode; no scene is loaded here.
	/// </summary>
	public void ChallengeModeBUttonClicked()
	{
		PlayerPrefs.SetInt("mode",1);
	}
	/// <summary>
	/// Reads PlayerPrefs directly rather than the counters, with every key defaulting to 1, so a
	/// first launch shows the buttonoption, kph, high and on sprites.
	/// </summary>
	void enableControls()
	{
		if(PlayerPrefs.GetInt("Controllers",1)==1)
		{
			Steeroption.sprite = Resources.Load<Sprite>("buttonoption");
		}
		else if(PlayerPrefs.GetInt("Controllers",1)==2)
		{
			Steeroption.sprite = Resources.Load<Sprite>("steeringOption");
		}
		else if(PlayerPrefs.GetInt("Controllers",1)==3)
		{
			Steeroption.sprite = Resources.Load<Sprite>("tiltOption");
		}
		
		if(PlayerPrefs.GetInt("Metrics",1)==1)
		{
			MetricsOPtion.sprite = Resources.Load<Sprite>("kph");
		}
		if(PlayerPrefs.GetInt("Metrics",1)==2)
		{
			MetricsOPtion.sprite = Resources.Load<Sprite>("mph");
		}
		
		// Saved Quality 1, 2 and 3 map to Unity quality levels 3, 2 and 1.
		if(PlayerPrefs.GetInt("Quality",1)==1)
		{
			QualityOPtions.sprite = Resources.Load<Sprite>("high");
			QualitySettings.SetQualityLevel(3);
		}
		if(PlayerPrefs.GetInt("Quality",1)==2)
		{
			QualityOPtions.sprite = Resources.Load<Sprite>("medium");
			QualitySettings.SetQualityLevel(2);
		}
		if(PlayerPrefs.GetInt("Quality",1)==3)
		{
			QualityOPtions.sprite = Resources.Load<Sprite>("low");
			QualitySettings.SetQualityLevel(1);
		}
		if(PlayerPrefs.GetInt("Music",1)==1)
		{
			SoundOptions.sprite = Resources.Load<Sprite>("on");
			GameObject.Find("BgMusic").GetComponent<AudioSource>().Play();
		}
		if(PlayerPrefs.GetInt("Music",1)==2)
		{
			SoundOptions.sprite = Resources.Load<Sprite>("off");
			GameObject.Find("BgMusic").GetComponent<AudioSource>().Stop();
		}

	}

	/// <summary>
	/// The lock dialog opens together with an interstitial, and okButtonClicked closes it.
	/// </summary>
	public void lockButtonClicked()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		LockDialogue.SetActive(true);
	}
	public void okButtonClicked()
	{
		LockDialogue.SetActive(false);
	}
}
