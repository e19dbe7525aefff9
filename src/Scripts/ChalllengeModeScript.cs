using UnityEngine;
using UnityEngine.UI;

public class ChalllengeModeScript : MonoBehaviour {
	public static int number;
	public Text cashText;
	public GameObject gameCompleteDialogue;
	public GameObject gameFailDialogue;
	public GameObject coin;
	// Use this for initialization
	void Start () {
		number = Random.Range(4,6);
		number = number*1000;
		cashText.text =number+"";
	}
	public void AddCash()
	{
		number = number-500;
		cashText.text = number +"";
		int earn = PlayerPrefs.GetInt("UserCash",500);
			earn = earn+200;
		PlayerPrefs.SetInt("UserCash",earn);
		coin.SetActive(true);
		Invoke("hideCoin",1f);
	}
	void ShowGameComplete()
	{
		gameCompleteDialogue.SetActive(true);
	}
	void ShowGameFail()
	{
		gameFailDialogue.SetActive(true);
	
	}
	void hideCoin()
	{
		coin.SetActive(false);
	}
	public void ChallengeComplete(float time)
	{
		
		 if (number == 0&&time>=0&&GameplayScript.isGameComplete==false)
		{
			ShowGameComplete();
			GameplayScript.isGameComplete=true;
			print("Achieve");
		}
		
		else if(number != 0&&time <=0&&GameplayScript.isGameOver==false)
		{
			ShowGameFail();
			GameplayScript.isGameOver=true;
			print("not Acieve");
		}
	}
}
