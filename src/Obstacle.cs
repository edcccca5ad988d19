/*
 * Pooled track obstacle that wakes when the player comes within
 * moveableObstacleActivationDistance. ObstacleManager places it with MoveToWorld, which rewinds
 * its Animator or Animation, moves it and starts a timer. After 30 seconds MoveOutOfView frees its
 * nodes and parks it at height 99999 for reuse; the overload that takes a time destroys it
 * instead. Update moves moveable obstacles forward, and for other obstacles it starts the
 * animation and plays the clip once per placement. The static playerController is shared by all
 * instances and is looked up by the first one to start.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour
{
	#region fields
	public AudioClip clip = null;
	public Constants.ObstacleType type = Constants.ObstacleType.NONE;
	public Constants.ObstacleFunction funciton = Constants.ObstacleFunction.NONE;
	public Constants.ObstacleSpawnPosition spawnPosition = Constants.ObstacleSpawnPosition.NONE;
	public bool canSlowDown = false;
	public static PlayerController playerController;
	public PlayerController _playerController = null;
	public bool canRoll = false;
	public bool shouldSpawnOnEnds = false;
	public bool isInUse = false;
	public ObstacleNode[] obstacleNodes = new ObstacleNode[3];
	public float offset = 1.25f;
    public float moveableObstacleActivationDistance = 5.0f;
    public float speed = 5.0f;
	public int rollSpeed = 40;
    protected Quaternion defaultRotation; 
    public bool bPlayHelpAnimation = false;
    public bool bPlayAnimOnCollision = false;
    protected bool bHasPlayedClipOnce = false;
    public Animator animator;
	public Animation animation;
	public bool bPlayOnce = false;
	private bool hasPlayedOnce = false;
    #endregion

    #region properties
    public Vector3 position
    {
        get {
            return transform.position;
        }
    }

    [SerializeField]
    private int _index;
    public int index
    {
        get {
            return _index;
        }
    }

	public float customHeightValue = 0.0f;
    #endregion

    #region internal methods
    protected void Start() {
        isInUse = false;
        bPlayHelpAnimation = false;
        bHasPlayedClipOnce = false;
		hasPlayedOnce = false;
        defaultRotation = transform.rotation;

		// With a trigger collider, overlaps are reported as trigger events rather than physical
		// contact.
		if (collider) {
			collider.isTrigger = true;
		}

        if (!playerController) {
            playerController = FindObjectOfType(typeof(PlayerController)) as PlayerController;
		}

		animator = GetComponent<Animator>();
		animation = GetComponent<Animation>();

        if (animator) {
            // The Animator is rewound to time 0 and disabled until the player comes near.
            animator.ForceStateNormalizedTime(0);
            animator.enabled = false;
		}

		if (animation) {
			// This expects the Animation to have a state named "Take 001".
			animation ["Take 001"].normalizedTime = 0;
		}

		// The nodes are assigned later by ObstacleManager, before it calls MoveToWorld, and the
		// recycle step frees them.
		obstacleNodes = new ObstacleNode[3];
		obstacleNodes = null;
	}

	public virtual void Update() {
		// Moveable obstacles keep moving while the player is in range: with speed 5, 5 units per
		// second along their forward axis, with optional rolling.
		if (type == Constants.ObstacleType.MOVEABLE) {
			if (canActivatePlayerAtDistance(playerController.transform)) {
				if (animator) {
					if (animator.enabled != true) {
						animator.enabled = true;
					}
				}
				
				if (canRoll) {
					Roll();
				}
				transform.position += transform.forward * speed * Time.deltaTime;
			}
		} else {
			if (canActivatePlayerAtDistance(playerController.transform)) {
				if (animator) {
					if (animator.enabled != true) {
						animator.enabled = true;
					}
				}

				if (animation) {
					if(!animation.isPlaying) {
						// With bPlayOnce the animation plays once per placement; MoveToWorld
						// clears hasPlayedOnce so the next placement can play it again.
						if(bPlayOnce) {
							if(!hasPlayedOnce) {
								animation.Play();
								hasPlayedOnce = true;
							}
						} else {
							animation.Play();
						}
					}
				}

				// The clip plays once per placement, and MoveOutOfView clears the flag on recycle.
				// Non-moveable obstacles roll only on this first in-range frame.
				if (!bHasPlayedClipOnce) {
					if (!bHasPlayedClipOnce) {
						bHasPlayedClipOnce = true;
						if (clip) {
						    AudioManager.GetInstance().PlaySoundOnce(clip);
						}
					}
					if (canRoll) {
						Roll();
					}
				}
				return;
			}
		}
    }

    private float GetDotProduct(Vector3 view, Vector3 target) {
		return view.x * target.x + view.y * target.y + view.z * target.z;
    }

    /// <summary>
    /// True when the direction from the obstacle to the player is within about 12.8 degrees of the
    /// player's facing. Vectors of length 1 or less are left unnormalized, so an obstacle closer
    /// than one unit gives a smaller dot product and is not reported as behind.
    /// </summary>
    public bool isBehindPlayer() {
        Vector3 targetVector = playerController.transform.position - transform.position;
        if (targetVector.sqrMagnitude > 1f) {
            targetVector.Normalize();
        }

        // Compares against the player's facing.
        float dotProductForPlayer = GetDotProduct(playerController.transform.forward, targetVector);
		return dotProductForPlayer > 0.975f;
    }

    /// <summary>
    /// Here .normalized is applied anyway, so the result is true within about 41.4 degrees of the
    /// player's facing. A zero vector gives 0, which is false.
    /// </summary>
    public bool isInfrontOfPlayer(PlayerController _playerController) {
        Vector3 targetVector = transform.position - _playerController.transform.position;
        if (targetVector.sqrMagnitude > 1f) {
            targetVector.Normalize();
        }

        float dotProductForVector = GetDotProduct(targetVector.normalized, _playerController.transform.forward);
		return dotProductForVector > 0.75f;
    }

    /// <summary>
    /// Moves the obstacle by offset along its own forward axis: with offset 1.25, LEFT_OR_FAR_LEFT
    /// goes 1.25 forward and RIGHT_OR_FAR_RIGHT goes 1.25 back. Other values stay in place.
    /// </summary>
    public void RepositionObstacle() {
        switch(spawnPosition)
        {
        case Constants.ObstacleSpawnPosition.LEFT_OR_FAR_LEFT:   
            transform.position = transform.position + transform.forward * offset;
        break;
        case Constants.ObstacleSpawnPosition.RIGHT_OR_FAR_RIGHT:   
            transform.position = transform.position - transform.forward * offset;
        break;
        default:
        break;
        }
    }

    /// <summary>
    /// Rewinds the animation to its first frame and clears hasPlayedOnce so the next activation
    /// replays it, then starts the 30-second recycle timer.
    /// </summary>
    public virtual void MoveToWorld(Vector3 position) {
        if (animator) {
          animator.enabled = false;
          animator.ForceStateNormalizedTime(0);
        }

		if (animation) {
			gameObject.SampleAnimation(animation[animation.clip.name].clip, 0);
			hasPlayedOnce = false;
		}

        transform.position = position;
        StartCoroutine(MoveOutOfView());
    }

    /// <summary>
    /// Same reset as above, but the timer destroys the object after destroyAfterTime seconds
    /// instead of returning it to the pool.
    /// </summary>
    public virtual void MoveToWorld(Vector3 position, float destroyAfterTime) {
        if (animator) {
            animator.enabled = false;
            animator.ForceStateNormalizedTime(0);
        }

		if (animation) {
			gameObject.SampleAnimation(animation[animation.clip.name].clip, 0);
			hasPlayedOnce = false;
		}

        transform.position = position;
        StartCoroutine(MoveOutOfView(destroyAfterTime));
    }

    protected virtual IEnumerator MoveOutOfView(float destroyAfterTime) {
        yield return new WaitForSeconds(destroyAfterTime);
        Destroy(gameObject);
    }

    protected virtual IEnumerator MoveOutOfView() {
        yield return new WaitForSeconds(30);

        bHasPlayedClipOnce = false;
        isInUse = false;

        // Frees every node the placer assigned, so they can be used again.
        ObstacleNode.IsNodeFree(obstacleNodes, true);
        transform.rotation = defaultRotation;
        // Parked far above the track, at the same height where InstantiateObstacles spawns new
        // copies.
        transform.position = new Vector3(0, 99999, 0);
        if (animator) {
            animator.enabled = false;
        }

		if (animation) {
			gameObject.SampleAnimation(animation[animation.clip.name].clip, 0);
		}
    }

	/// <summary>
	/// Rewinds the legacy animation at 90% of length: for a 2-second clip, after 1.8 seconds.
	/// </summary>
	public IEnumerator ResetAnimationFrame(float length) {
		yield return new WaitForSeconds(length*0.9f);
		animation[animation.clip.name].normalizedTime = 0;
		animation[animation.clip.name].time = 0;
	}

    /// <summary>
    /// ObstacleManager starts this for copies still in use when the pool is rebuilt, so they are
    /// removed 10 seconds later.
    /// </summary>
    public virtual IEnumerator DestoryObstacleAfterDelay() {
        yield return new WaitForSeconds(10);
        Destroy(gameObject);
    }
    #endregion

    #region custom methodss
    /// <summary>
    /// Spins around the forward axis at rollSpeed degrees per second; 40 gives a full turn in 9
    /// seconds.
    /// </summary>
    void Roll() {
		transform.Rotate(Vector3.forward * Time.deltaTime * rollSpeed);
	}

	/// <summary>
	/// Uses straight-line distance, so height counts too; the comparison is strict, so at exactly
	/// the distance the check is false.
	/// </summary>
	protected bool canActivatePlayerAtDistance(Transform target) {
		return Vector3.Distance (transform.position, target.transform.position) < moveableObstacleActivationDistance;
	}

	public Animator GetAnimator() {
		if (animator) {
			return animator;
		}
		return null;
	}

	public Animation GetAnimation() {
		if (animation) {
			return animation;
		}
		return null;
	}
	#endregion
}
