// Plain stand-in for the car-physics asset: no physics here, only the fields the game sets and reads.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float engineTorque, brake, downForce, maxspeed;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
