/*
 * Marker component that tags a camera position with a BgType value set in the Inspector.
 */
using UnityEngine;



public class CameraPoint : MonoBehaviour
{
    public BgType bgType;
}
