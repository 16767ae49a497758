/*
 * Base for enemies. Awake caches the transform, animator, collider and rigidbody, and subclasses
 * override the empty virtual physics callbacks. FlipFace mirrors the enemy by negating its local x
 * scale.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
    protected Transform enmTrans;
    protected tk2dSpriteAnimator anim;
    [HideInInspector]
    public BoxCollider2D boxCollider2D;
    [HideInInspector]
    public Rigidbody2D rigid2D;

    [Header("Điểm từng item")]
    public int score;

    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or these cached references stay null.
    /// </summary>
    public virtual void Awake()
    {
        enmTrans = transform;
        anim = GetComponent<tk2dSpriteAnimator>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        rigid2D = GetComponent<Rigidbody2D>();
    }

    public void FlipFace()
    {
        // Negating the x scale also mirrors any children, and a second call restores the original
        // facing.
        Vector3 localScale = enmTrans.localScale;
        localScale.x *= -1;
        enmTrans.localScale = localScale;
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
    }

    public virtual void OnTriggerExit2D(Collider2D col)
    {
    }

    public virtual void OnCollisionEnter2D(Collision2D col)
    {
    }
}
