/*
 * Drives a 2D platformer player. Each frame it reads arrow keys and on-screen button flags, turns
 * them into a damped, gravity-affected velocity, and moves the body through CharacterController2D.
 * Collision and trigger events from that controller, subscribed in Awake, handle enemies, traps,
 * pickups, pipes, springs and the level finish. A saved status of 1, 2 or 3 sets the jump height,
 * whether the fire button shows and can fire, and the "status_N_..." animation clip names. Button
 * methods only set flags, which Update reads later. Star protection and pipe travel run on timers
 * through a coroutine and DOTween callbacks.
 */
using Prime31;
using Rooster;
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;

public class Player : MonoBehaviour
{
    public GameObject head;
    public Transform gunTip;
    public GameObject protect;

    public LayerMask layermaskLock;
    public LayerMask layerHeadEnemy;
    
    /// <summary>
    /// Must stay negative: every jump velocity takes Mathf.Sqrt of a product with -gravity.
    /// MoveDown sets it to 0 while sinking into a pipe and writes -25 back afterwards.
    /// </summary>
    public float gravity = -25f;
    public float runSpeed = 8f;
    public float groundDamping = 20f; // how fast do we change direction? higher means faster
    public float inAirDamping = 5f;
    /// <summary>
    /// Height in units for the next jump. Awake, JumpLow, JumpHight, SetPlayerStatus and LoseStatus
    /// overwrite it.
    /// </summary>
    public float jumpHeight = 3f;
    public float jumpHeightMin = 1.5f;
    public float jumpHeightMax = 2.5f;
    public float jumpHeightStatusbig = 3f;
    /// <summary>
    /// Minimum seconds between two shots, measured against nextFire.
    /// </summary>
    public float fireRate = 0.5f;

    [HideInInspector]
    private float normalizedHorizontalSpeed;
    [HideInInspector]
    public CharacterController2D _controller;
    [HideInInspector]
    public BoxCollider2D boxCollider2D;
    [HideInInspector]
    public Rigidbody2D rigid2D;
    [HideInInspector]
    public Renderer render;

    private Animator _animator;    
    private tk2dSpriteAnimator anim;
    private RaycastHit2D _lastControllerColliderHit;
    /// <summary>
    /// Carried across frames. After each move it is replaced by the controller's velocity, so speed
    /// lost against walls or floors is not kept.
    /// </summary>
    private Vector3 _velocity;

    /// <summary>
    /// Set by a star pickup for 12 seconds. While it is set, touching an enemy kills that enemy
    /// instead of hurting the player.
    /// </summary>
    private bool isProtected;
    /// <summary>
    /// These flags are set and cleared by the on-screen button methods. Update clears _up itself,
    /// so each press gives at most one jump.
    /// </summary>
    private bool _right;
    private bool _left;
    private bool _up;
    private bool _down;

    private tk2dTileMap tl;
    private Transform playerTrans;
    private bool isFire;
    /// <summary>
    /// Time.time value after which the next shot is allowed.
    /// </summary>
    private float nextFire;
    private bool canFire;

    /// <summary>
    /// Set true for the 2 seconds after a hit that costs a status. It is only written in this
    /// class.
    /// </summary>
    private bool isLoseStatus;
    private bool isDie;

    /// <summary>
    /// The pipe currently overlapped whose Finish component leads back to the map scene.
    /// </summary>
    private Finish finishHole;
    /// <summary>
    /// The DeepHole trigger currently overlapped. While it is set, enemy contact neither costs a
    /// status nor ends the game.
    /// </summary>
    private DeepHole deepHole;

    /// <summary>
    /// Loaded from GameSharePref and saved again whenever it changes. IsSmall, IsBig and IsBullet
    /// report 1, 2 and 3.
    /// </summary>
    private int playerStatus;

    void Awake()
    {
        _animator = GetComponent<Animator>();
        anim = GetComponent<tk2dSpriteAnimator>();
        _controller = GetComponent<CharacterController2D>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        rigid2D = GetComponent<Rigidbody2D>();
        render = GetComponent<Renderer>();
        _controller.onControllerCollidedEvent += onControllerCollider;
        _controller.onTriggerEnterEvent += onTriggerEnterEvent;
        _controller.onTriggerExitEvent += onTriggerExitEvent;        

        // On stage "1-1" the status branch below is skipped, so jump height and canFire keep their
        // defaults and only the fire button is shown.
        playerStatus = GameSharePref.GetPlayerStatus();

        playerTrans = transform;

        if (GameSharePref.GetStage() == "1-1")
        {  
           SingletonGame<ControllerManager>.Instance.btnFire.gameObject.SetActive(true);
        }
        else
        {
            SingletonGame<ControllerManager>.Instance.btnFire.gameObject.SetActive(false);

            if (playerStatus == 2)
            {
                jumpHeight = jumpHeightStatusbig;
                SingletonGame<ControllerManager>.Instance.btnFire.gameObject.SetActive(false);
            }
            else if (playerStatus == 3)
            {
                canFire = true;
                jumpHeight = jumpHeightStatusbig;
                SingletonGame<ControllerManager>.Instance.btnFire.gameObject.SetActive(true);
            }
            else
            {
                SingletonGame<ControllerManager>.Instance.btnFire.gameObject.SetActive(false);
            }
        }
    }

    #region Event Listeners

    /// <summary>
    /// Touching a LockPlatform collider starts its PlatformDrop action.
    /// </summary>
    void onControllerCollider(RaycastHit2D col)
    {
        if (col.collider.CompareTag("LockPlatform"))
        {
            col.collider.GetComponent<PlatformDrop>().Action();
        } 
    }

    /// <summary>
    /// Sorts each trigger by tag. Enemy contact, traps, pickups, pipe and finish areas, and springs
    /// each take their own branch.
    /// </summary>
    void onTriggerEnterEvent(Collider2D col)
    {
        if (col.CompareTag("EnemyHead"))
        {
            // The EnemyHead collider sits on a child object, so the EnemyMove component is read
            // from its parent.
            EnemyMove enemy = col.transform.parent.GetComponent<EnemyMove>();
            if (isProtected == true)
            {
                if (enemy.enemyType == EnemyType.ByPath)
                    enemy.EnemyTreeDeath();
                else
                    enemy.EnemyDrop();
            }
            else
            {
                if (!enemy.isDie)
                {
                    // Stomp bounce: sqrt(1.6 * 25) = sqrt(40), about 6.3 units per second. That is
                    // the jump formula with a height of 0.8.
                    _velocity.y = Mathf.Sqrt(1.6f * -gravity);
                    anim.Play("status_" + playerStatus + "_Jump");

                    enemy.EnemyDeath();
                }
            }
        }
        else if (col.CompareTag("Enemy"))
        {
            EnemyMove enemy = col.GetComponent<EnemyMove>();

            if (isProtected == true)
            {
                if (enemy.enemyType == EnemyType.ByPath)
                    enemy.EnemyTreeDeath();
                else
                    enemy.EnemyDrop();
            }
            else
            {
                // A player with status 2 or 3 drops to status 1 and shows the protect object for 2
                // seconds. During that time GameOver() does nothing, because protect is active.
                if (playerStatus > 1 && !enemy.isDie && deepHole == null)
                {
                    isLoseStatus = true;
                    protect.SetActive(true);
                    DeActiveHead();
                    LoseStatus();
                    // After 2 seconds, protect is hidden again unless star protection is still
                    // running. The this == null test stops the callback if the object was
                    // destroyed in the meantime.
                    DOTween.Sequence().AppendInterval(2f).AppendCallback(delegate
                    {
                        if (this == null)
                            return;
                        isLoseStatus = false;
                        protect.SetActive(isProtected);
                    });
                }
                else
                {
                    if (!enemy.isDie && deepHole == null)
                    {
                        GameOver();
                    }
                }
            }
        }
        else if (col.CompareTag("Traps"))
        {
            // Traps check neither deepHole nor whether the trap is alive. At status 1 they always
            // go through GameOver, which protect can still block.
            if (playerStatus > 1)
            {
                isLoseStatus = true;
                protect.SetActive(true);
                DeActiveHead();
                LoseStatus();
                DOTween.Sequence().AppendInterval(2f).AppendCallback(delegate
                {
                    if (this == null)
                        return;
                    isLoseStatus = false;
                    protect.SetActive(isProtected);
                });
            }
            else
            {
                GameOver();
            }
        }
        else if (col.CompareTag("Life"))
        {
            // IsEat gates the pickup, so one item only pays out once it allows it.
            if (col.GetComponent<ItemLife>().IsEat())
            {
                SoundManager.Instance.PlaySound("1up");
                PoolUtils.Despawn(col.transform);
                GameSharePref.SaveLife(1);
            }
        }
        else if (col.CompareTag("Bullet"))
        {
            if (col.GetComponent<ItemBullet>().IsEat())
            {
                SoundManager.Instance.PlaySound("powerup");
                // Raises the status by one step and saves it.
                SetPlayerStatus();
                PoolUtils.Despawn(col.transform);
            }            
        }
        else if (col.CompareTag("Star"))
        {
            if (col.GetComponent<ItemStar>().IsEat())
            {
                SoundManager.Instance.PlaySound("powerup");
                protect.SetActive(true);
                // The star music starts a quarter second after the pickup sound.
                DOTween.Sequence().AppendInterval(0.25f).AppendCallback(delegate
                {
                    SoundManager.Instance.PlayMusic("starman");
                });
                isProtected = true;
                PoolUtils.Despawn(col.transform);
                // A new star restarts the 12 seconds instead of ending with the earlier one.
                StopCoroutine("PlayerProtected");
                StartCoroutine("PlayerProtected");
            }
        }
        else if (col.CompareTag("DeepHole"))
        {
            // Remembered so that MoveDown can enter this pipe.
            deepHole = col.GetComponent<DeepHole>();           
        }
        else if (col.CompareTag("AreaStop"))
        {
            col.GetComponent<AreaStop>().enemyMove.StopEnmPath();
        }
        else if (col.CompareTag("AreaDie"))
        {
            // The direct overload ignores protect, so falling into this area always ends the run.
            GameOver(true);
        }
        else if (col.CompareTag("Finish"))
        {

            // Ends the stage: stops music, reports the win, saves the next stage, lets the Finish
            // object run, then destroys the player.
            SoundManager.Instance.StopAllMusic();
            SoundManager.Instance.PlaySound("stage_clear");
            Finish data = col.GetComponent<Finish>();
            
            SingletonGame<GameManager>.Instance.WinGame();

            GameSharePref.SaveStage(data.stage);
            data.FinishStage();
            anim.Play("status_" + playerStatus + "_Idle");
            Destroy(this.gameObject);
        }
        else if (col.CompareTag("Respawn"))
        {
            // Respawn-tagged triggers carry a Finish component, which is used as an exit pipe to
            // the map.
            finishHole = col.GetComponent<Finish>();            
        }
        else if (col.CompareTag("Jump"))
        {
            JumpPop jump = col.GetComponent<JumpPop>();
            jump.Action();
            // Spring launch uses the same v = sqrt(2 h g) formula with the spring's own height.
            // For h = 4, that gives sqrt(200), about 14.1.
            _velocity.y = Mathf.Sqrt(2f * jump.jumpHeight * -gravity);
            anim.Play("status_" + playerStatus + "_Jump");
        }
    }

    public void GameOver()
    {
        GameOver( false);
    }

    /// <summary>
    /// Both branches run only once, because isDie is set at once. Only the indirect branch is
    /// blocked by an active protect object. The rigidbody turns dynamic with gravityScale 1 so the
    /// body falls under physics while Update returns early. The object is destroyed 1.5 seconds
    /// later.
    /// </summary>
    public void GameOver(bool direct)
    {
        if (direct)
        {
            if (!isDie)
            {
                isDie = true;
                SoundManager.Instance.StopAllMusic();
                SoundManager.Instance.PlaySound("mariodie");
                SingletonGame<GameManager>.Instance.GameOver();
                rigid2D.isKinematic = false;
                rigid2D.gravityScale = 1f;
                Destroy(gameObject, 1.5f);
                _velocity = Vector3.zero;
            }
        }
        else
        {
            if (!protect.activeSelf && !isDie)
            {
                isDie = true;
                SoundManager.Instance.StopAllMusic();
                SoundManager.Instance.PlaySound("mariodie");
                SingletonGame<GameManager>.Instance.GameOver();
                rigid2D.isKinematic = false;
                rigid2D.gravityScale = 1f;
                Destroy(gameObject, 1.5f);
                _velocity = Vector3.zero;
            }            
        }
    }

    void onTriggerExitEvent(Collider2D col)
    {
        // The hole is forgotten only while no descent is running. During a pipe tween the
        // completion callback still needs deepHole.
        if (col.CompareTag("DeepHole") && !_down)
        {
            if (deepHole != null)
            {
                deepHole = null;
            }
        }
        else if (col.CompareTag("AreaStop"))
        {
            // Leaving the area restarts the enemy path that entering it stopped.
            col.GetComponent<AreaStop>().enemyMove.PlayEnmPath();
        }
        else if (col.CompareTag("Respawn"))
        {
            if (finishHole != null)
                finishHole = null;
        }
    }
    #endregion

    /// <summary>
    /// Ends star protection 12 seconds after it was started: clears the flag, hides protect and
    /// resumes the theme music.
    /// </summary>
    IEnumerator PlayerProtected()
    {
        yield return new WaitForSeconds(12f);
        isProtected = false;
        protect.SetActive(false);
        if (SingletonGame<SmoothFollow>.Instance.GetcameraPoint().bgType == BgType.Dark)
            SoundManager.Instance.PlayMusic("theme");
        else
            SoundManager.Instance.PlayMusic("theme");
    }

    #region Player Movement
    void Update()
    {
        // A dead body takes no more input; it only falls until it is destroyed.
        if (isDie)
            return;

        // Zeroing the fall speed on the ground stops gravity from building up while the player
        // stands still.
        if (_controller.isGrounded)
            _velocity.y = 0;

        if (_right || Input.GetKey(KeyCode.RightArrow))
        {
            normalizedHorizontalSpeed = 1;
            // The sign of the x scale is the facing direction. The scale is only flipped when it
            // points the wrong way.
            if (playerTrans.localScale.x < 0f)
                playerTrans.localScale = new Vector3(-playerTrans.localScale.x, playerTrans.localScale.y, playerTrans.localScale.z);
            if (_controller.isGrounded == true)
            {
                anim.Play("status_" + playerStatus + "_Run");
            }            
        }
        else if (_left || Input.GetKey(KeyCode.LeftArrow))
        {
            normalizedHorizontalSpeed = -1;
            if (playerTrans.localScale.x > 0f)
                playerTrans.localScale = new Vector3(-playerTrans.localScale.x, playerTrans.localScale.y, playerTrans.localScale.z);
            if (_controller.isGrounded == true)
            {
                anim.Play("status_" + playerStatus + "_Run");
            }
        }
        else
        {
            normalizedHorizontalSpeed = 0;
            if (_controller.isGrounded == true)
            {
                anim.Play("status_" + playerStatus + "_Idle");
            }
        }


        // we can only jump whilst grounded

        if (_controller.isGrounded)
        {
            // Jump speed is v = sqrt(2 * jumpHeight * 25). With the default 3, that is sqrt(150),
            // about 12.2.
            if (_up || Input.GetKeyDown(KeyCode.UpArrow))
            {
                SoundManager.Instance.PlaySound("jump");
                // The head object is shown on every jump and hidden by DeActiveHead when a hit
                // costs a status.
                ActiveHead();

                _velocity.y = Mathf.Sqrt(2f * jumpHeight * -gravity);
                anim.Play("status_" + playerStatus + "_Jump");
            }
           
        }

        // apply horizontal speed smoothing it.
        // if we are on the ground use groundDamping for smoothing, otherwise use inAirDamping.
        var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
        // Eases toward the target speed each frame. With runSpeed 8, groundDamping 20 and a 0.016
        // s frame, t = 0.32, so the first frame goes from 0 to 2.56.
        _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);

        // apply gravity before moving
        _velocity.y += gravity * Time.deltaTime;

        // if holding down bump up our movement amount and turn off one way platform detection for a frame.
        // this lets us jump down through one way platforms
        if (_controller.isGrounded && _down)
        {
            _velocity.y *= 3f;
            _controller.ignoreOneWayPlatformsThisFrame = true;
        }
        
        _controller.move(_velocity * Time.deltaTime);

        // grab our current _velocity to use as a base for all calculations
        _velocity = _controller.velocity;
        // A press while airborne is dropped here instead of being kept for landing.
        _up = false;

        // Shots need the fire button held, canFire true (set at status 3, cleared after losing
        // status) and fireRate seconds since the last shot.
        if (isFire && canFire && Time.time > nextFire)
        {
            // No shots are fired once the game reports a win.
            if (!GameManager.Instance.IsWin)
            {
                SoundManager.Instance.PlaySound("fire");
                nextFire = Time.time + fireRate;
                var fireObj = PoolUtils.Spawn<Bullets>("PlayerBullet", gunTip.position, Quaternion.identity);
                // The x scale passes the facing direction, as a sign, to the bullet.
                fireObj.Move(playerTrans.localScale.x);
                anim.Play("status_" + playerStatus + "_Fire");
            }
        }


        #region Check Collider
        // The line runs down from the player's position by the collider height plus 0.2 against
        // layermaskLock. A hit parents the player to that platform so the player moves along with
        // it.
        RaycastHit2D hitPlatform = Physics2D.Linecast(playerTrans.position, new Vector2(playerTrans.position.x, playerTrans.position.y - boxCollider2D.size.y - 0.2f), layermaskLock);

        // Four stomp probes, each 0.5 long, at x offsets of -0.06, 0, 0.06 and 0.12. These catch
        // enemy heads that the trigger callback might miss. A protected player is skipped here,
        // because the trigger kills enemies in that case.
        for (int a = 0; a < 4; a++)
        {
            RaycastHit2D hitEnemy = Physics2D.Linecast(new Vector2(playerTrans.position.x + a * 0.06f - 0.06f, playerTrans.position.y), new Vector2(playerTrans.position.x + a * 0.06f - 0.06f, playerTrans.position.y - 0.5F), layerHeadEnemy);
            Debug.DrawLine(new Vector2(playerTrans.position.x + a * 0.06f - 0.06f, playerTrans.position.y), new Vector2(playerTrans.position.x + a * 0.06f - 0.06f, playerTrans.position.y - 0.5F), Color.red);
            if (hitEnemy && hitEnemy.collider != null)
            {
                EnemyMove enemy = hitEnemy.transform.parent.GetComponent<EnemyMove>();
                if (!enemy.isDie && !isProtected)
                {
                    _velocity.y = Mathf.Sqrt(1.6f * -gravity);
                    anim.Play("status_" + playerStatus + "_Jump");

                    enemy.EnemyDeath();
                }
            }
        }

        if (hitPlatform && hitPlatform.collider != null)
        {
            SetParent(hitPlatform.transform);
        }
        else
        {
            // The player is only unparented when a parent is set, so the transform is not touched
            // every frame.
            if (playerTrans.parent != null)
                SetParent(null);
        }

        #endregion Check Collider
    }
    #endregion Player Movement

    public void SetParent(Transform parent)
    {
        playerTrans.parent = parent;
    }

    /// <summary>
    /// Button handlers for holding and releasing left or right. After a win, input is ignored.
    /// Pressing one direction clears the other.
    /// </summary>
    public void MoveLeft()
    {
        if (GameManager.Instance.IsWin)
        {
            return;
        }

        _right = false;
        _left = true;
    }

    public void MoveLeftUp()
    {
        if (GameManager.Instance.IsWin)
        {
            return;
        }

        _left = false;
    }

    public void MoveRight()
    {
        if (GameManager.Instance.IsWin)
        {
            return;
        }

       _left = false;
       _right = true;
    }

    public void MoveRightUp()
    {
        if (GameManager.Instance.IsWin)
        {
            return;
        }

        _right = false;
    }

    /// <summary>
    /// Enters a pipe only when over a DeepHole or finish pipe and no descent is already running.
    /// Setting _down at once blocks repeated presses and stops the trigger exit from clearing
    /// deepHole.
    /// </summary>
    public void MoveDown()
    {
        if (GameManager.Instance.IsWin)
        {
            return;
        }

        if (!_down && deepHole != null)
        {
            SoundManager.Instance.PlaySound("pipe");
            // Gravity is 0 and the sorting order is lowered so the player sinks 1 unit over 0.5
            // seconds, drawn behind the pipe. Then the player is moved to the hole's exit, and the
            // camera point and background are switched.
            gravity = 0f;
            SortPlayer(-5);
            playerTrans.DOMoveY(playerTrans.position.y - 1f, 0.5f).OnComplete(delegate
            {
                gravity = -25f;
                SortPlayer(5);
                playerTrans.position = deepHole.outObj.position;
                SingletonGame<SmoothFollow>.Instance.SetCurrentPointCamera(deepHole.pointCamera);

                if (deepHole.pointCamera.bgType == BgType.Dark)
                {
                    SoundManager.Instance.PlayMusic("theme");
                    SingletonGame<GameManager>.Instance.DeactiveBG();
                }                        
                else
                {
                    SoundManager.Instance.PlayMusic("theme");
                    SingletonGame<GameManager>.Instance.ActiveBG();
                }                            
                _down = false;
                deepHole = null;
            });
            _down = true;
        }
        else if (!_down && finishHole != null)
        {
            // The finish pipe saves its stage first, then loads MapScene one second after the sink
            // ends.
            GameSharePref.SaveStage(finishHole.stage);
            SoundManager.Instance.PlaySound("pipe");
            gravity = 0f;
            SortPlayer(-5);
            playerTrans.DOMoveY(playerTrans.position.y - 1f, 0.5f).OnComplete(delegate
            {
                SoundManager.Instance.StopAllMusic();
                DOTween.Sequence().AppendInterval(1f).AppendCallback(delegate
                {
                    Application.LoadLevel("MapScene");
                });
            });
            _down = true;
        }        
    }

    /// <summary>
    /// A short press jumps with jumpHeightMin. With 1.5, that gives sqrt(75), about 8.7 units per
    /// second.
    /// </summary>
    public void JumpLow()
    {
        jumpHeight = jumpHeightMin;
        _up = true;
    }

    public void JumpLowUp()
    {
        _up = false;
    }

    /// <summary>
    /// A long press uses jumpHeightMax, or jumpHeightStatusbig when the status is 2 or 3. This
    /// matches the heights chosen in Awake.
    /// </summary>
    public void JumpHight()
    {
        jumpHeight = jumpHeightMax;

        if (playerStatus == 2 || playerStatus == 3)
        {
            jumpHeight = jumpHeightStatusbig;
        }
        _up = true;
    }
    public void JumpHightUp()
    {
        _up = false;
    }

    public void Fire()
    {
        isFire = true;
    }

    public void FireUp()
    {
        isFire = false;
    }

    public void ActiveHead()
    {
        head.SetActive(true);
    }

    public void DeActiveHead()
    {
        head.SetActive(false);
    }

    /// <summary>
    /// Steps status 1 to 2 and 2 to 3. Only status 3 enables firing. At 3 nothing changes, but the
    /// value is still saved.
    /// </summary>
    public void SetPlayerStatus( )
    {
        if(playerStatus == 1)
        {
            playerStatus = 2;
            jumpHeight = jumpHeightStatusbig;
            SingletonGame<ControllerManager>.Instance.btnFire.gameObject.SetActive(false);
        }
        else if(playerStatus == 2)
        {
            playerStatus = 3;
            canFire = true;
            jumpHeight = jumpHeightStatusbig;
            SingletonGame<ControllerManager>.Instance.btnFire.gameObject.SetActive(true);
        }
        
        GameSharePref.SavePlayerStatus(playerStatus);
    }

    public void LoseStatus()
    {
        // Status 2 and 3 both drop straight to 1 rather than one step.
        if ( playerStatus == 2 || playerStatus == 3 )
        {
            SoundManager.Instance.PlaySound("pipe");
            playerStatus = 1;
            jumpHeight = jumpHeightMax;
            SingletonGame<ControllerManager>.Instance.btnFire.gameObject.SetActive(false);
        }

        if( playerStatus == 1)
        {
            // 0.05 seconds later the scale is reset to one, which also makes the player face
            // right, and firing is disabled.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate
            {
                if (this == null)
                    return;
                playerTrans.localScale = Vector3.one;
                canFire = false;
            });
        }
        
        GameSharePref.SavePlayerStatus(playerStatus);
    }

    public bool IsSmall()
    {
        return playerStatus == 1;
    }

    public bool IsBig()
    {
        return playerStatus == 2;
    }

    public bool IsBullet()
    {
        return playerStatus == 3;
    }

    /// <summary>
    /// A lower order draws the player behind sprites with a higher order. Pipe entry uses -5 and
    /// the deep-hole exit uses 5.
    /// </summary>
    public void SortPlayer( int sortorder)
    {
        render.sortingOrder = sortorder;
    }
}
