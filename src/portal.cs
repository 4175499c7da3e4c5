/*
 * Moves any collider entering this trigger to an exit object, chosen from the configured exits or
 * from objects tagged "portalexit", then launches it along that exit's forward direction.
 */
using UnityEngine;

public class portal : MonoBehaviour
{
	public float portalSpeed;
	public bool randomExit;
	public GameObject[] portalExits;
	public void OnTriggerEnter(Collider col)
	{
		GameObject[] availableExits;
		if (portalExits.Length == 0)
			availableExits = GameObject.FindGameObjectsWithTag("portalexit");
		else
			availableExits = portalExits;
		if (availableExits.Length > 0)
		{
			int r;
			// The integer Random.Range excludes its upper bound, so r stays a valid index;
			// otherwise the first exit is used.
			if (randomExit && availableExits.Length > 1)
				r = Random.Range(0, availableExits.Length);
			else
				r = 0;
			Vector3 exitPos = availableExits[r].transform.position;
			Vector3 targetDir = availableExits[r].transform.forward;
			// Velocity is cleared first so that only the impulse sets the exit motion.
			col.GetComponent<Rigidbody>().velocity = Vector3.zero;
			col.transform.position = exitPos + new Vector3(0, 0.2f, 0);
			col.GetComponent<Rigidbody>().AddForce(targetDir * portalSpeed, ForceMode.Impulse);
		}
	}
}
