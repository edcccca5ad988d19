/*
 * Looks up a road piece's spline paths, distance checker and exit triggers by child path, choosing
 * which ones by tag. OnDrawGizmos calls GetObjects so these fill in while the editor draws the
 * scene.
 */
using UnityEngine;

[AddComponentMenu("Renterix's Script/Road")]
public class Road : MonoBehaviour
{
    public Transform nextRoad;

    public Transform path;

    public Transform path1;

    public Transform path2;

    public Transform distanceChecker;

    public Transform exit;

    public Transform exitL;

    public Transform exitR;

    public SplineRendering splineScript;

    private SplineRendering tempSplineScript;

    private void OnDrawGizmos()
    {
        this.GetObjects();
    }

    public void GetObjects()
    {
        // Paths are looked up only when empty, so values set in the Inspector are kept.
        if (!this.path)
        {
            this.path = base.transform.Find("Splines/Path");
        }

        if (!this.path1 && 
            (base.transform.tag == "L_Road" || base.transform.tag == "T_Road"))
        {
            this.path1 = base.transform.Find("Splines/Path1");
        }

        if (!this.path2 &&
            (base.transform.tag == "R_Road" || base.transform.tag == "T_Road"))
        {
            this.path2 = base.transform.Find("Splines/Path2");
        }

        // These are reassigned on every call and become null if the child is absent.
        if (base.transform.tag == "R_Road" || base.transform.tag == "T_Road" || base.transform.tag == "L_Road")
        {
            this.distanceChecker = base.transform.Find("DistanceChecker");
        }

        // T_Road has left and right exits; every other tag has a single Exit.
        if (base.transform.tag != "T_Road")
        {
            this.exit = base.transform.FindChild("triggers/Exit");
        }
        else
        {
            this.exitL = base.transform.FindChild("triggers/Exit_L");
            this.exitR = base.transform.FindChild("triggers/Exit_R");
        }
    }

    private void AssignSplineScript(Transform tempPath)
    {
        tempPath.gameObject.AddComponent<SplineRendering>();
    }
}
