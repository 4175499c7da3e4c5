using System;

[Serializable]
public class portal : UnityEngine.MonoBehaviour
{
	public float portalSpeed;
	public bool randomExit;
	public UnityEngine.GameObject[] portalExits;
	public virtual void  OnTriggerEnter(  UnityEngine.Collider col)
	{
		UnityEngine.GameObject[] availableExits = null;
		UnityEngine.Vector3 targetDir = default(UnityEngine.Vector3);
		UnityEngine.Vector3 exitPos = default(UnityEngine.Vector3);
		if (portalExits.Length == 0)
			availableExits = UnityEngine.GameObject.FindGameObjectsWithTag("portalexit");
		else
			availableExits = portalExits;
		if (availableExits.Length > 0)
		{
			int r = default(int);
			// Range with ints excludes the upper bound, so r stays a valid index.
			if (randomExit && availableExits.Length > 1)
				r = UnityEngine.Random.Range(0, availableExits.Length);
			else
				r = 0;
			exitPos = availableExits[r].transform.position;
			targetDir = availableExits[r].transform.forward;
			// Velocity is cleared first so the impulse alone sets the exit speed; this requires
			// the entering collider to have a Rigidbody.
			col.GetComponent<UnityEngine.Rigidbody>().velocity = new UnityEngine.Vector3(0, 0, 0);
			// Lifts the object 0.2 units above the exit so it does not start inside the exit's own
			// geometry.
			col.transform.position = exitPos + new UnityEngine.Vector3(0, 0.2f, 0);
			col.GetComponent<UnityEngine.Rigidbody>().AddForce(targetDir * portalSpeed, UnityEngine.ForceMode.Impulse);
		}
	}
	public virtual void  Main()
	{
	}
}
