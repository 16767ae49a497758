/*
 * Flips the object vertically by negating its local Y scale.
 */
using UnityEngine;

public class TrapFire : MonoBehaviour {

    public void FlipFaceY()
    {
        Vector3 theScale = transform.localScale;
        theScale.y *= -1;
        transform.localScale = theScale;
    }
}
