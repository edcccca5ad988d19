/*
 * Describes one road piece: centre and side-lane node lists for the straight, left and right
 * routes, exit anchors, and an optional invisible path. Start can fill the straight lists from
 * three parent objects, then yaws the centre nodes into line.
 */
using UnityEngine;

public class RoadScript : MonoBehaviour
{
	public Transform[] Path;
	public Transform[] PathLeftLane, PathRightLane;

	public Transform[] RightPath;
	public Transform[] RightPathLeftLane, RightPathRightLane;

	public Transform[] LeftPath;
	public Transform[] LeftPathLeftLane, LeftPathRightLane;

	public GameObject Exit;
	public GameObject ExitLeft;
	public GameObject ExitRight;
	public GameObject InvisiblePath;
	public GameObject PathParent, PathLeftParent, PathRightParent;
	public Constants.RoadType roadType = Constants.RoadType.NONE;

	void Start()
	{
		AddNodesToParent();

		if (Path.Length < 1)
			return;

		// Each pass reads the XZ headings of nodes i+1 and i and turns node i about its local Y by
		// their shortest difference. Running backwards means node i+1 is already adjusted, so
		// upright nodes all end at the last node's heading. Example: headings 10 and 30 give
		// DeltaAngle(30,10) = -20, a +20 yaw, so node i ends at 30.
		for (int i = Path.Length - 2; i >= 0; --i)
		{
			Quaternion upperRot = new Quaternion();
			
			upperRot.eulerAngles = Vector3.forward;
			
			Quaternion thisRot;
			thisRot = Path[(i + 1)].rotation * upperRot;
			
			Quaternion lowerRot = new Quaternion();
			lowerRot.eulerAngles = Vector3.forward;
			
			Quaternion lowerRot2;
			lowerRot2 = Path[i].rotation * lowerRot;
			
			float currentAngle = Mathf.Atan2((thisRot * Vector3.forward).x, (thisRot * Vector3.forward).z) * Mathf.Rad2Deg;
			float prevAngle = Mathf.Atan2((lowerRot2 * Vector3.forward).x, (lowerRot2 * Vector3.forward).z) * Mathf.Rad2Deg;
	
			float deltaAngle = Mathf.DeltaAngle(currentAngle, prevAngle);

			Quaternion newRot = new Quaternion();
			newRot.eulerAngles = new Vector3(0, -deltaAngle, 0);
			
			Path[i].rotation = Path[i].rotation * newRot;
		}
	}
	
	void AddNodesToParent()
	{
		if(PathParent)
		{
			// GetComponentsInChildren puts the parent itself at index 0, so each list skips it.
			// The left and right parents need at least as many children as the centre parent.
			Transform[] pathChild = PathParent.GetComponentsInChildren<Transform>();
			Transform[] pathLeftChild = PathLeftParent.GetComponentsInChildren<Transform>();
			Transform[] pathRightChild = PathRightParent.GetComponentsInChildren<Transform>();
			
			Path = new Transform[pathChild.Length - 1];
			PathLeftLane = new Transform[pathChild.Length - 1];
			PathRightLane = new Transform[pathChild.Length - 1];
			
			for(int i = 0; i < pathChild.Length - 1; ++i)
			{
				Path[i] = pathChild[i+1];
				
				PathLeftLane[i] = pathLeftChild[i+1];
				PathRightLane[i] = pathRightChild[i+1];
			}
		}
	}
}
