/*
 * In the editor, each gizmo pass places this object on a local x–z circle of radius 2.4, deriving
 * x from the z set in the Inspector.
 */
using UnityEngine;

[AddComponentMenu("Renterix's Script/Circular Path")]
public class CircularPath : MonoBehaviour
{
    private const float radius = 2.4f;

    public float z;

    private float x;

    private float y;

    [SerializeField]
    private Transform tr;

    private int val = -1;

    private void OnDrawGizmos()
    {
        this.tr = base.transform;

        if (this.z == 2.4f || -1f * this.z == 2.4f)
        {
            this.x = 0f;
        }
        else
        {
            // 5.76 is 2.4²; for example, z = 1.44 gives x = 1.92.
            this.x = Mathf.Sqrt(5.76f - this.z * this.z);
        }

        // val is -1, so x lands on the negative side.
        base.transform.localPosition = new Vector3(this.val * this.x, 0f, this.z);
    }
}
