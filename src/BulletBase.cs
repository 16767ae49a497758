/*
 * Caches the bullet's transform, sprite, collider, rigidbody and renderer once in Awake, so
 * subclasses such as Bullets can use them without looking them up again.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour
{
    protected Transform bulletTrans;
    protected tk2dSprite spriteMain;
    protected BoxCollider2D boxCollider2D;
    protected Rigidbody2D rigid2D;
    protected Renderer render;

    void Awake()
    {
        bulletTrans = transform;
        spriteMain = GetComponent<tk2dSprite>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        rigid2D = GetComponent<Rigidbody2D>();
        render = GetComponent<Renderer>();

    }
}
