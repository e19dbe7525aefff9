/*
 * Ends the level when an object whose first child collider is tagged Player touches this trigger.
 * It sets GameplayScript's completion flag, which also blocks ChallengeComplete's success branch,
 * then switches to the game-over UI and pauses time.
 */
using UnityEngine;

public class GameoverByHit : MonoBehaviour {
	bool isGameOver;
	void Start () {
		isGameOver=false;
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponentInChildren<Collider>().tag.Equals("Player")&&isGameOver==false)
		{
			ShowGameOver();
			isGameOver=true;
			// The flag and the deactivation keep a second overlap from triggering the game-over
			// again.
			this.gameObject.SetActive(false);
		}
	}
	public void ShowGameOver()
	{
		GameplayScript.isGameComplete=true;
		FindObjectOfType<GameplayScript>().HideGameButtons();
		FindObjectOfType<GameplayScript>().ShowGameOver();
		Time.timeScale =0;
	}

}
