using UnityEngine;

/// <summary>
/// A jump pad: Player launches itself to jumpHeight and calls Action, which plays the spring.
/// </summary>
public class JumpPop : MonoBehaviour
{
    public float jumpHeight = 5f;

    public void Action()
    {
        GetComponent<tk2dSpriteAnimator>().Play("spring");
    }
}
