using UnityEngine;

/// <summary>
/// A platform that falls at the player's first touch, through everything, and is gone 2 s later.
/// </summary>
public class PlatformDrop : MonoBehaviour
{
    private bool isDrop;

    public void Action()
    {
        if (isDrop)
        {
            return;
        }
        isDrop = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<BoxCollider2D>().enabled = false;
        Destroy(gameObject, 2f);
    }
}
