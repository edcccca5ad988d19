/*
 * Collects child transforms tagged "SplineTrigger" into an ArrayList during Awake and hands that
 * list out through GetSplines.
 */
using UnityEngine;
using System.Collections;

public class RoadSpline : MonoBehaviour
{

    //Inspector
    public ArrayList roadSplineArray;

    //Getter
    private void GetRoadSpline()
    {
        roadSplineArray = new ArrayList();
        for (int iterator = 0; iterator < transform.GetChildCount() - 1;
                iterator++)
        {
            Transform child = transform.GetChild(iterator);
            if (child.tag == "SplineTrigger")
            {
                roadSplineArray.Add(child);
            }

        }
    }

    // when loaded at runtime
    [SerializeField]
    void Awake()
    {
        GetRoadSpline();
    }
    public ArrayList GetSplines()
    {
        // Returns the stored list instance itself, so callers see and can change the same list.
        return roadSplineArray;
    }

}
