/*
 * Moves a pooled player bullet sideways and makes it hop each time it touches an untagged
 * collider. It goes back to the pool after a fixed lifetime, or at once when a short side linecast
 * hits the masked layers.
 */
using UnityEngine;

public class Bullets : BulletBase
{
    public float moveSpeed = 1;
    public float bounceHeight = 0.25f;
    public float lifeSpan = 3f;

    public float hitPosition;
    public bool bounceUp;
    public float heightDifferent;
    private float direction;

    public LayerMask layerMask;

    /// <summary>
    /// Call after spawning. It sets the horizontal velocity from direction (expected to be +1 or
    /// -1) and schedules the timed despawn after lifeSpan seconds.
    /// </summary>
    public void Move(float direction)
    {
        this.direction = direction;
        rigid2D.velocity = new Vector2(moveSpeed * direction, 0);
        KillFireBall();


    }

    void Update()
    {
        Debug.DrawLine(transform.position, new Vector2(transform.position.x + 0.3f, transform.position.y), Color.red);

        // Each frame this probes 0.3 units to each side, and any masked hit despawns the bullet
        // straight away, apart from the timed despawn.
        bool raycastRight = Physics2D.Linecast(transform.position, new Vector2(transform.position.x + 0.3f, transform.position.y), layerMask);
        bool raycastLeft = Physics2D.Linecast(transform.position, new Vector2(transform.position.x - 0.3f, transform.position.y), layerMask);
        if (raycastRight || raycastLeft)
        {
            Rooster.PoolUtils.Despawn(bulletTrans);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.CompareTag("Untagged"))
        {
            // The horizontal push follows the stored direction, so a bullet moving left (-1) gets
            // a force of (-10, 40).
            rigid2D.AddForceAtPosition(new Vector2(10f * direction, 40f), transform.position);
            bounceUp = true;
            hitPosition = transform.position.y;
        }

    }

    void KillFireBall()
    {
        Rooster.PoolUtils.Despawn(bulletTrans, lifeSpan);
    }
}
