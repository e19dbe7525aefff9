/*
 * Sets a random cash target for a challenge run and lowers it by 500 at each checkpoint while
 * paying the player 200. It then reports success or failure once, judged against a timer value
 * passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChalllengeModeScript : MonoBehaviour {
	public static int cashToCollect;
	public Text cashText;
	public GameObject gameCompleteDialogue;
	public GameObject gameFailDialogue;
	public GameObject coin;
	// Use this for initialization
	void Start () {
		// Random.Range with integer arguments excludes the upper bound, so the target is 4000 or
		// 5000, which takes 8 or 10 checkpoints.
		cashToCollect = Random.Range(4,6);
		cashToCollect = cashToCollect*1000;
		cashText.text =cashToCollect+"";
	}
	public void AddCash()
	{
		cashToCollect = cashToCollect-500;
		cashText.text = cashToCollect +"";
		int userCash = PlayerPrefs.GetInt("UserCash",500);
			userCash = userCash+200;
		PlayerPrefs.SetInt("UserCash",userCash);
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
		
		 // Success needs the target at exactly 0 with time not below 0, and failure needs a
		 // remaining target once time reaches 0. The static flags in GameplayScript let each
		 // dialog appear at most once.
		 if (cashToCollect == 0&&time>=0&&GameplayScript.isGameComplete==false)
		{
			ShowGameComplete();
			GameplayScript.isGameComplete=true;
			print("Achieve");
		}
		
		else if(cashToCollect != 0&&time <=0&&GameplayScript.isGameOver==false)
		{
			ShowGameFail();
			GameplayScript.isGameOver=true;
			print("not Acieve");
		}
	}
}
