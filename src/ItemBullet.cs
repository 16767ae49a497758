/*
 * An item that rises out of its spawn spot and then either walks sideways, bouncing off walls, or
 * stays put, depending on the status passed to Action. While rising, the collider is a trigger
 * with no gravity, so IsEat returns false until the item settles.
 */
using UnityEngine;
using DG.Tweening;

public class ItemBullet : ItemBase
{
    public float speed = 1.5f;
    public LayerMask PlatformLayerMask;

    /// <summary>
    /// The sign of lengthRay flips along with direction, so the wall probe stays ahead of the item.
    /// </summary>
    private float lengthRay = 0.4f;
    private bool isCollider;
    private Vector3 start;
    private Vector3 end;
    private bool isMove;
    private Vector3 direction = Vector3.right;

    void Update()
    {
        if (isMove)
        {
            start = itemTrans.position;
            end.x = itemTrans.position.x + lengthRay;
            end.y = itemTrans.position.y;
            isCollider = Physics2D.Linecast(start, end, PlatformLayerMask);
            Debug.DrawLine(start, end, Color.blue);

            if (isCollider)
            {
                // Reversing both values turns the item around at a wall; unlike the enemies, no
                // sprite flip is applied.
                lengthRay *= -1;
                direction *= -1;
            }
            itemTrans.Translate(direction * speed * Time.deltaTime);
        }

    }

    /// <summary>
    /// Status 1 gives the walking version and status 2 a stationary one; any other value only stops
    /// movement.
    /// </summary>
    public void Action(int status)
    {
        isMove = false;
        if (status == 1)
        {
            spriteMain.SetSprite("atlas/9");
            boxCollider2D.isTrigger = true;
            rigid2D.gravityScale = 0;

            // The item rises by its collider's height in 0.7 seconds, then waits 0.1 seconds
            // before gravity and solid collision come back.
            itemTrans.DOMoveY(itemTrans.position.y + boxCollider2D.size.y, 0.7f).SetEase(Ease.InSine)
                .OnComplete(() =>
                {
                    DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
                    {
                        rigid2D.gravityScale = 1;
                        boxCollider2D.isTrigger = false;
                        // Sets an initial rightward velocity of speed, and Update then translates
                        // it while isMove is true.
                        rigid2D.velocity = new Vector2(speed, 0);
                        isMove = true;

                    });

                });
        }
        else if (status == 2)
        {
            // Same rise with a different sprite, but isMove stays false, so the item never walks.
            spriteMain.SetSprite("atlas/33");
            boxCollider2D.isTrigger = true;
            rigid2D.gravityScale = 0;

            itemTrans.DOMoveY(itemTrans.position.y + boxCollider2D.size.y, 0.7f).SetEase(Ease.InSine)
                .OnComplete(() =>
                {

                    DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
                    {
                        rigid2D.gravityScale = 1;
                        boxCollider2D.isTrigger = false;

                    });
                });
        }
    }


}
