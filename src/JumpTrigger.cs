using UnityEngine;

[AddComponentMenu("Renterix's Script/Jump Trigger")]
public class JumpTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		// Only Player-tagged colliders get Jump; SendMessage logs an error if nothing handles it.
		if (col.tag == "Player")
		{
			col.SendMessage("Jump");
		}
	}
}
