/*
 * On touching an object tagged checkPoint, hides it so it counts once, advances GameplayScript's
 * checkpoint, and in the Challenge Mode scene pays out through AddCash.
 */
using UnityEngine;

public class CheckPointHandler : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().tag.Equals("checkPoint"))
		{
			other.gameObject.SetActive(false);
			FindObjectOfType<GameplayScript>().changecheckPoint();
			if(Application.loadedLevelName=="Challenge Mode")
			{
				FindObjectOfType<ChalllengeModeScript>().AddCash();
			}
		}
		
	}
}
