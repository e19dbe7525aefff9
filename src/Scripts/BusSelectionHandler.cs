/*
 * Runs the vehicle showroom. A counter from 1 to 5 tracks which of five bus objects is visible,
 * and the arrows wrap it around in either direction. After each move, busStatus reads that bus's
 * saved ownership flag and switches between the buy and select buttons and the price label. Buying
 * checks and deducts the cash stored under UserCash (default 500), and a finished rewarded video
 * adds cash. Selecting saves the bus number and loads the scene for the saved mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BusSelectionHandler : MonoBehaviour
{
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject bus1;
	public GameObject bus2;
	public GameObject bus3;
	public GameObject bus4;
	public GameObject bus5;
	public GameObject buyButton;
	public GameObject selectbutton;
	/// <summary>
	/// Index of the bus currently shown, 1 to 5; Start sets it to 1, which assumes bus1 is the
	/// visible one.
	/// </summary>
	int counter;

	public Text busPrice;
	/// <summary>
	/// Holds prices for buses 2 to 5 only: bus N's price sits at index N - 2, so bus 3 reads
	/// element 1.
	/// </summary>
	public int[] busPrices;
	public GameObject buyDialogue;
	public GameObject NotEnoughCashDialog;
	public GameObject videoButton;
	int status;
	public Text userCashText;
	Image vehicle;
	void Awake()
	{
		vehicle=GameObject.Find("Vehicle").GetComponent<Image>();
	}
	void Start()
	{
		counter=1;
		int music = PlayerPrefs.GetInt("Music",0);
		if(music!=2)
		{
			GameObject.Find("BgMusic").GetComponent<AudioSource>().Play();
		}
		else
		{
			GameObject.Find("BgMusic").GetComponent<AudioSource>().Stop();
		}
		// The free-cash video button is shown only if an ad is ready when the scene starts, and it
		// is not rechecked later.
		if(Advertisement.IsReady())
		{
			videoButton.SetActive(true);
		}
		else
		{
			videoButton.SetActive(false);
		}
		// End screens pause the game with a time scale of 0, so it is restored here.
		Time.timeScale=1;
		PlayerPrefs.GetInt("Bus1Status",1);
		PlayerPrefs.GetInt("Bus2Status",0);PlayerPrefs.GetInt("Bus3Status",0);
		PlayerPrefs.GetInt("Bus4Status",0);
		
		int userCash =PlayerPrefs.GetInt("UserCash",500);
		userCashText.text =userCash+" ";
	}
	public void rightButtonClicked()
	{
		// Each branch tests the old counter, and the counter changes only afterwards, so exactly
		// one pair of buses swaps; from bus 5 it wraps to bus 1.
		if(counter==1)
		{
			bus1.SetActive(false);
			bus2.SetActive(true);
		}
		if(counter==2)
		{
			bus2.SetActive(false);
			bus3.SetActive(true);
		}
		if(counter==3)
		{
			bus3.SetActive(false);
			bus4.SetActive(true);
		}
		if(counter==4)
		{
			bus4.SetActive(false);
			bus5.SetActive(true);
		}
		if(counter==5)
		{
			bus5.SetActive(false);
			bus1.SetActive(true);
		}
		if(counter==5)
		{
			counter = 1;
		}
		else
		{
			counter++;
		}
		// The sprite name is built from the new counter, for example Vehicle3Status for bus 3.
		vehicle.sprite=Resources.Load<Sprite>("Vehicle"+counter+"Status");
		busStatus(counter);
	}

	public void leftButtonClicked()
	{
		if(counter==1)
		{
			bus1.SetActive(false);
			bus5.SetActive(true);	
		}
		else if(counter==2)
		{
			bus2.SetActive(false);
			bus1.SetActive(true);
		}
		else if(counter==3)
		{
			bus3.SetActive(false);
			bus2.SetActive(true);
		}
		else if(counter==4)
		{
			bus4.SetActive(false);
			bus3.SetActive(true);
		}
		else if(counter==5)
		{
			bus5.SetActive(false);
			bus4.SetActive(true);
		}
		if(counter==1)
		{
			counter=5;
		}
		else
		{
			counter--;
		}
		vehicle.sprite=Resources.Load<Sprite>("Vehicle"+counter+"Status");
		busStatus(counter);
	}
	/// <summary>
	/// Bus 1 is always owned. For the others, BusNStatus 0 (also the value when unset) shows the
	/// buy button and price, and 1 shows Owned and the select button.
	/// </summary>
	public void busStatus(int busNo)
	{
		status=PlayerPrefs.GetInt("Bus"+busNo+"Status");
		if(busNo!=1)
		{
			if(status==0)
			{
				buyButton.SetActive(true);
				selectbutton.SetActive(false);
				busPrice.text =busPrices[busNo-2]+"";
			}
			else if(status==1)
			{
				buyButton.SetActive(false);
				busPrice.text ="Owned";
				selectbutton.SetActive(true);
			}
		}
		else if(busNo==1)
		{
			buyButton.SetActive(false);
			selectbutton.SetActive(true);
			busPrice.text ="Owned";
		}
	}
	public void buyButtonClicked()
	{
			int userCashBefore = PlayerPrefs.GetInt("UserCash",500);
			// Only reached for buses 2 to 5, because bus 1 never shows the buy button and
			// SelectButtonClicked skips buying for it.
			if(userCashBefore>=busPrices[counter-2])
			{
				buyDialogue.SetActive(true);
				// Hiding the arrows while a dialog is open keeps the counter fixed, so
				// YesButtonClickedBuyDialog charges for and unlocks the bus that was on screen.
				hideLockedButtons();
			}
			else
			{
				NotEnoughCashDialog.SetActive(true);
				hideLockedButtons();
			}
	}
	public void hideLockedButtons()
	{
		buyButton.SetActive(false);
		leftButton.SetActive(false);
		rightButton.SetActive(false);
	}
	void ShowLockedButtons()
	{
		buyButton.SetActive(true);
		leftButton.SetActive(true);
		rightButton.SetActive(true);
	}
	public void OkButtonNotEnoughCash()
	{
		NotEnoughCashDialog.SetActive(false);
		ShowLockedButtons();
	}
	public void NoButtonClickedBuyDialog()
	{
		buyDialogue.SetActive(false);
		ShowLockedButtons();
	}
	public void YesButtonClickedBuyDialog()
	{
		buyDialogue.SetActive(false);
		leftButton.SetActive(true);
		rightButton.SetActive(true);
		PlayerPrefs.SetInt("Bus"+counter+"Status",1);
		print("BUs"+counter+"unlocked");
		int userCash = PlayerPrefs.GetInt("UserCash",500);
		// Example: 3000 cash and a price of 2500 leave 500, which is saved and displayed.
		userCash=userCash-busPrices[counter-2];
		PlayerPrefs.SetInt("UserCash",userCash);
		userCashText.text =userCash+" ";
		// Refreshes the buttons so the new owner sees Owned and the select button.
		busStatus(counter);
	}

	public void SelectButtonClicked()
	{
		int status= PlayerPrefs.GetInt("Bus"+counter+"Status");
		// Mode defaults to 1, so with nothing saved the challenge scene loads. The lines after the
		// load request still run within this click, so the selected bus is saved and the Loading
		// image is shown.
		if(status==1||counter==1)
		{
			if(PlayerPrefs.GetInt("mode",1)==1)
			{
				Application.LoadLevel("Challenge Mode");
			}
			else if(PlayerPrefs.GetInt("mode",1)==0)
			{
				Application.LoadLevel("LevelSlection");
			}
			PlayerPrefs.SetInt("SelectedBus",counter);
			print("Bus"+counter+"Selected");
			GameObject.Find("Loading").GetComponent<Image>().enabled=true;
		}
		else
		{
			buyButtonClicked();
		}
	}
	public void ShowAd()
	{
		if(Advertisement.IsReady())
		{
			// Cash is granted only when the ad plays to the end; skipped or failed views give
			// nothing. Example: 500 becomes 2500.
			Advertisement.Show(null, new ShowOptions { resultCallback = result =>
			{
				if(result == ShowResult.Finished)
				{
					int userCash =PlayerPrefs.GetInt("UserCash",500);
					userCash=userCash+2000;
					PlayerPrefs.SetInt("UserCash",userCash);
					userCashText.text =userCash+" ";
				}
			}});
		}
	}
	public void BackButtoClicked()
	{
		Application.LoadLevel("MainMenu");
	}

}
