/*
 * Data-only component that links a hole to an exit transform, a camera point and a DeepOutType.
 */
using UnityEngine;


public class DeepHole : MonoBehaviour
{

    public Transform outObj;
    public CameraPoint pointCamera;
    public DeepOutType type;
}
