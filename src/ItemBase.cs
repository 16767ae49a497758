/*
 * Base for items. Awake caches the transform, sprite, animator, collider, rigidbody and renderer
 * for subclasses. Any item that touches an "AreaDie" trigger is destroyed, and the other physics
 * callbacks are empty hooks to override.
 */
using UnityEngine;

public class ItemBase : MonoBehaviour
{
    protected Transform itemTrans;
    protected tk2dSprite spriteMain;
    protected tk2dSpriteAnimator anim;
    protected BoxCollider2D boxCollider2D;
    protected Rigidbody2D rigid2D;
    protected Renderer render;

    [Header("Điểm từng item")]
    public int score;

    /// <summary>
    /// Overrides must call base.Awake so these cached references are set.
    /// </summary>
    public virtual void Awake()
    {
        itemTrans = transform;
        spriteMain = GetComponent<tk2dSprite>();
        anim = GetComponent<tk2dSpriteAnimator>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        rigid2D = GetComponent<Rigidbody2D>();
        render = GetComponent<Renderer>();
    }

    public void FlipFace()
    {
        Vector3 localScale = itemTrans.localScale;
        localScale.x *= -1;
        itemTrans.localScale = localScale;
    }

    /// <summary>
    /// An item counts as eaten-able only while its collider is solid, and ItemBullet keeps it a
    /// trigger while it rises.
    /// </summary>
    public bool IsEat()
    {
        return !boxCollider2D.isTrigger;
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("AreaDie"))
        {
            Destroy(gameObject);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D col)
    {
    }

    public virtual void OnCollisionEnter2D(Collision2D col)
    {
    }

    public virtual void OnCollisionExit2D(Collision2D col)
    {
    }
}
