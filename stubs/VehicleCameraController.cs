// Stand-in for the vehicle-physics camera (EVP.VehicleCameraController): it only holds whether it follows the bus's velocity.
namespace EVP
{
	public class VehicleCameraController : UnityEngine.MonoBehaviour
	{
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();
		public class SmoothFollowSettings
		{
			public bool followVelocity = true;
		}
	}
}
