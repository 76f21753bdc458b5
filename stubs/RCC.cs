// Stand-in for the Realistic Car Controller camera: the fields that the scripts set; it moves nothing.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float height, distance;
}

public class RCCCamManager : MonoBehaviour { }
