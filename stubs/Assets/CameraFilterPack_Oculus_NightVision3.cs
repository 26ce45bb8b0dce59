// Stand-in for the camera filter package's night-vision image effect: a renderer effect, so it keeps
// only whether it is on.
using UnityEngine;

public class CameraFilterPack_Oculus_NightVision3 : MonoBehaviour
{
}
