// Stand-in for the third-party vehicle camera and car-physics asset: the fields the game sets, no physics.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public float height, distance;
	public Transform playerCar;
}

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool useAccelerometerForSteer, steeringWheelControl;
}
