/*
 * Each LateUpdate places the camera behind the target along a damped yaw, then overwrites x and
 * height with Inspector values, so only z follows the target.
 */
using UnityEngine;

[AddComponentMenu("Renterix's Script/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    public float cameraX;

    public float targetXPos;

    private float targetYPos;

    public float playerHeight;

    public float distance = 10f;

    public float height = 5f;

    public float heightDamping = 2f;

    public float rotationDamping = 3f;

    public float cameraDefaultHeight = 8f;

    private void Start()
    {
        // target must be assigned before Start runs.
        this.targetXPos = this.target.position.x;
        this.targetYPos = this.target.position.y;
    }

    private void LateUpdate()
    {
        if (!this.target) // If there's no target.
        {
            return;
        }

        float y = this.target.eulerAngles.y;
        float num = this.target.position.y + this.height;
        float y2 = base.transform.eulerAngles.y;

        float y3 = base.transform.position.y;
        // Moves a damped fraction toward the target's yaw; for example, rotationDamping 3 at 60
        // fps gives 0.05 per frame.
        y2 = Mathf.LerpAngle(y2, y, this.rotationDamping * Time.deltaTime);
        y3 = Mathf.Lerp(y3, num, this.heightDamping * Time.deltaTime);

        Quaternion quaternion = Quaternion.Euler(0f, y2, 0f);
        base.transform.position = this.target.position;
        base.transform.position -= quaternion * Vector3.forward * this.distance;
        // Keeps only z from the offset; with yaw 0 and distance 10, z is the target's z minus 10.
        base.transform.position = new Vector3(this.cameraX, this.cameraDefaultHeight, base.transform.position.z);
    }
}
