/*
 * Spins the object each physics step at per-axis rates in degrees per second.
 */
using UnityEngine;

public class RotoSegment : MonoBehaviour
{

	public float xSpeed;
	public float ySpeed;
	public float zSpeed;


	void FixedUpdate () {

			transform.Rotate(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime);
	}
}
