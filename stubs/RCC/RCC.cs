// Stand-in for the RCC vehicle asset, not its code: behaviours that hold the values the game sets
// on them. Nothing drives.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float maxspeed;
    public float engineTorque;
    public float downForce;
    public float brake;
    public float steerAngle;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
}

public class RCCAICarController : MonoBehaviour
{
    public Vector3 target;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
