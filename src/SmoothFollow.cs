using Rooster;
using UnityEngine;

/// <summary>
/// The camera: it follows the target's x and takes its y from the current camera point.
/// </summary>
public class SmoothFollow : SingletonGame<SmoothFollow>
{
    public Transform target;
    public CameraPoint cameraPoint;

    private void LateUpdate()
    {
        if (target != null)
        {
            transform.position = new Vector3(target.position.x, cameraPoint.transform.position.y, transform.position.z);
        }
    }

    public CameraPoint GetcameraPoint()
    {
        return cameraPoint;
    }

    public void SetCurrentPointCamera(CameraPoint point)
    {
        cameraPoint = point;
        transform.position = point.transform.position;
    }
}
