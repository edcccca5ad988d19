/*
 * Lets a collectible drift toward the player while the player's magnet power is active, and plays
 * a pickup sound when the player touches it. Update does nothing unless the object is visible on
 * screen. On the first magnet frame it only caches the player's transform, and attraction starts
 * on the next frame.
 */
using UnityEngine;

public class Lolly : MonoBehaviour
{
    public float attactRadius = 15f;
    public float moveToSpeed = 20f;
    public GameObject candyCollectedEffect;
    public AudioClip sfxCandy;

    /// <summary>
    /// Static, so every instance shares one PlayerController, looked up once by the first Start
    /// that finds it missing.
    /// </summary>
    private static PlayerController target = null;
    private bool enabled;
    private bool hasFoundTarget;
    private Transform moveToTransform;
    private bool hasIncrementedCount;

    protected void Start()
    {
        enabled = false;
        hasFoundTarget = false;
        moveToTransform = null;
        
        hasIncrementedCount = false;

        if (!target)
            target = FindObjectOfType(typeof(PlayerController)) as PlayerController;
    }

    protected void Update()
    {
        if (enabled)
        {
            if (!target)
            {
                return;
            }

            if (target.isMagnetPowerActivated)
            {
                if (hasFoundTarget)
                {
                    ApplyMagneticPower(moveToTransform);
                }
                else
                {
                    moveToTransform = target.transform;
                    hasFoundTarget = true;
                }
            }
        }
    }

    void Rotate()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * 300f);
    }

    public void MoveTo(Transform target)
    {
        if (!transform.parent)
        {
            return;
        }
        // The Lerp factor is moveToSpeed times frame time: at 20 and 0.016 s that is 0.32, so the
        // candy covers about a third of the remaining gap each frame.
        transform.position = Vector3.Lerp(gameObject.transform.position, target.position, moveToSpeed * Time.deltaTime);
    }


    bool IsInRangeOfTheTarget(Transform target, float radius)
    {
        // Strict comparison, so a distance of exactly the radius does not attract.
        return Vector3.Distance(target.position, transform.position) < radius;
    }

    // Applys magnet power to player
    public void ApplyMagneticPower(Transform target)
    {
        if (IsInRangeOfTheTarget(target, attactRadius))
        {
            MoveTo(target);
        }
    }

    private float GetDotProduct(Vector3 view, Vector3 _target)
    {
        return view.x * _target.x + view.y * _target.y + view.z * _target.z;

    }

    private bool isBehindPlayer()
    {
        float dif = 0;

        Vector3 targetDir = target.transform.position - transform.position;
        if (targetDir.sqrMagnitude > 1.0f)
        {
            // Normalised only beyond one unit, so closer candies keep a shorter vector and a
            // smaller dot product.
            targetDir.Normalize();
        }
        dif = GetDotProduct(target.transform.forward, targetDir);

        // A value over 0.975 means the player's forward lies within about 13 degrees of the
        // direction from candy to player, which puts the candy behind the player.
        return (dif > 0.975f) ? true : false;

    }

    // Play Audio SFX
    void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag == "Player")
        {
            AudioManager.GetInstance().PlaySoundOnce(sfxCandy);
        }
    }

    void OnBecameVisible()
    {
        enabled = true;
    }
    void OnBecameInvisible()
    {
        enabled = false;
    }
}
