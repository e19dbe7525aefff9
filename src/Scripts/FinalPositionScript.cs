/*
 * When an object tagged Player enters this trigger, the camera stops following vehicle velocity,
 * and one second later GameplayScript shows the level-complete screen.
 */
using UnityEngine;

public class FinalPositionScript : MonoBehaviour {
	bool isInParkingPosition;
	bool isReadyTostartParking;
	Rigidbody Bus;
	public static int PassengerCount;
	bool isPassengerIsInTheBus;
	// Use this for initialization
	void Awake()
	{
	}
	void Start () {
		// PassengerCount is static, so it is reset on each scene start instead of carrying over
		// from the previous level.
		PassengerCount=0;
		isPassengerIsInTheBus=false;
		isInParkingPosition = false;
		isReadyTostartParking=false;
	}
	void DriveBusAgain()
	{
		isPassengerIsInTheBus=true;
		FindObjectOfType<GameplayScript>().ShowGameComplete();
	}
	void ActivateParking()
	{
		FindObjectOfType<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;
	Invoke("DriveBusAgain",1f);

	}
	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().tag.Equals("Player"))
		{
			isInParkingPosition=true;
			ActivateParking();
		}

	}
}
