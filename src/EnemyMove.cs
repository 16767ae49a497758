/*
 * Moves an enemy either along a looping HOTween path or by walking sideways and turning at walls,
 * and for WalkRevert also at ledges. Walking starts only when the enemy enters an "ActiveEnemies"
 * trigger, and StopMove halts it. A player bullet kills it: path enemies destroy their parent
 * object, while walkers are knocked away spinning and destroyed two seconds later. isDie guards
 * every death method, so the score is awarded only once.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using Rooster;


public class EnemyMove : EnemyBase
{
    public float speed = 1;
    public string enemyName;
    public LayerMask PlatformLayerMask;
    public EnemyType enemyType;
    public HOPath hoPath;

    private float lengthRay = 0.4f;
    private bool isCollider;
    private Vector3 start;
    private Vector3 end;
    /// <summary>
    /// revert is +1 while walking left and -1 after an odd number of turns, which places the ledge
    /// probe in front of the enemy.
    /// </summary>
    private int revert = 1;
    private bool isMove;
    private Vector3 direction = Vector3.left;
    private Tweener tween;

    [HideInInspector]
    public bool isDie;
    void Start()
    {
        if (enemyType == EnemyType.ByPath)
        {
            // A loop count of -1 with Yoyo repeats back and forth forever, and speed is passed as
            // the tween duration in seconds, not as a velocity.
            tween = HOTween.To(enmTrans, speed, new TweenParms().Prop("position", hoPath.MakePlugVector3Path().Is2D(false)).Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));
        }
    }

    void Update()
    {
        if (isMove && enemyType != EnemyType.ByPath)
        {
            start = enmTrans.position;
            // The wall probe reaches lengthRay units ahead, and its sign flips on each turn so it
            // keeps pointing the way the enemy walks.
            end.x = enmTrans.position.x - lengthRay;
            end.y = enmTrans.position.y;
            isCollider = Physics2D.Linecast(start, end, PlatformLayerMask);

            if (enemyType == EnemyType.WalkRevert)
            {
                // This vertical probe starts 0.5 units ahead and reaches 0.6 down; no hit means a
                // ledge, so the enemy turns instead of walking off.
                bool groundAhead = Physics2D.Linecast(new Vector2(enmTrans.position.x - 0.5f * revert, enmTrans.position.y), new Vector2(enmTrans.position.x - 0.5f * revert, enmTrans.position.y - 0.6f), PlatformLayerMask);

                if (isCollider || !groundAhead)
                {
                    // All four values flip together, which keeps the sprite, both probes and the
                    // motion facing the same way.
                    FlipFace();
                    lengthRay *= -1;
                    direction *= -1;
                    revert *= -1;
                }

            }
            else
            {
                if (isCollider)
                {
                    FlipFace();
                    lengthRay *= -1;
                    direction *= -1;
                    revert *= -1;
                }
            }
            

            Debug.DrawLine(start, end, Color.blue);
            enmTrans.Translate(direction * speed * Time.deltaTime);
        }

    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        // The !isMove check makes activation one-shot, so entering the trigger again changes
        // nothing.
        if (col.CompareTag("ActiveEnemies") && !isMove)
        {
            isMove = true;
        }
        else if (col.CompareTag("BulletPlayer"))
        {
            
            if (!isDie)
            {
                if (enemyType == EnemyType.ByPath)
                {
                    EnemyTreeDeath();
                }
                else
                {
                    EnemyDrop();
                }

                // The bullet goes back to the pool only when it actually kills this enemy.
                Rooster.PoolUtils.Despawn(col.transform);
            }

        }
        else if (col.CompareTag("AreaDie"))
        {
            Destroy(gameObject);
        }
    }

    public override void OnCollisionEnter2D(Collision2D col)
    {
        
        // This handles bullets that arrive as solid colliders, and it calls EnemyDrop whatever the
        // enemy type.
        if (col.collider.CompareTag("BulletPlayer") && !isDie)
        {
            EnemyDrop();
            Rooster.PoolUtils.Despawn(col.transform);
        }
    }

    public void StopMove()
    {
        isMove = false;
    }

    public void EnemyDrop()
    {
        if (isDie) return;

        GameManager.Instance.UpdateScore(score, enmTrans);
        SoundManager.Instance.PlaySound("kick");
        isDie = true;
        // Unfreezing rotation and making the collider a trigger lets the body spin and fall
        // through platforms, and the velocity is then set directly to an upward pop of 4.
        rigid2D.freezeRotation = false;
        boxCollider2D.isTrigger = true;
        rigid2D.AddForce(new Vector2(5, 10));
        rigid2D.AddTorque(100);
        rigid2D.velocity = new Vector2(0, 4f);
        StopMove();

        Destroy(gameObject, 2f);
    }

    public void EnemyDeath()
    {
        if (isDie) return;
        GameManager.Instance.UpdateScore(score, enmTrans);
        isDie = true;
        boxCollider2D.enabled = false;
        SoundManager.Instance.PlaySound("enm_die");


        Destroy(gameObject);
    }

    public void EnemyTreeDeath()
    {
        if (isDie) return;
        GameManager.Instance.UpdateScore(score, enmTrans);
        isDie = true;
        boxCollider2D.enabled = false;
        SoundManager.Instance.PlaySound("enm_die");
        // This needs a parent transform, and it removes the whole parent hierarchy, including this
        // enemy.
        Destroy(transform.parent.gameObject);
    }

    /// <summary>
    /// Only valid for ByPath enemies after Start has run, since tween is assigned only there.
    /// </summary>
    public void StopEnmPath()
    {
        tween.Pause();
    }

    public void PlayEnmPath()
    {
        tween.Play();
    }
}
