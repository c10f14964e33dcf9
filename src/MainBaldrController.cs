/*
 * Moves a Rigidbody2D through baldrWaypoints in order at baldrSpeed by setting its velocity each
 * frame. After the last waypoint it either loops back to the first or stops, depending on
 * isPatrolling.
 */
using UnityEngine;

public class MainBaldrController : MonoBehaviour
{
	public Transform[] baldrWaypoints;
	public float baldrSpeed = 5f;
	
	private int currentBaldrWaypoint;
	private Vector3 baldrTarget, baldrMoveDirection, baldrVelocity;
	private Rigidbody2D rigidBody;
	public bool isPatrolling = true;

	void Start ()
	{
		rigidBody = GetComponent<Rigidbody2D>();
	}
	
	void Update ()
	{
		if (currentBaldrWaypoint < baldrWaypoints.Length)
		{
			baldrTarget = baldrWaypoints[currentBaldrWaypoint].position;
			baldrMoveDirection = baldrTarget - transform.position;
			baldrVelocity = rigidBody.velocity;
			
			// Within 1 unit of the target the index advances, and this frame keeps the body's
			// current velocity. The next frame aims at the new waypoint.
			if (baldrMoveDirection.magnitude < 1)
			{
				currentBaldrWaypoint++;
			}
			else
			{
				baldrVelocity = baldrMoveDirection.normalized * baldrSpeed;
			}
		}
		else
		{
			if (isPatrolling)
			{
				currentBaldrWaypoint = 0;
			}
			else
			{
				baldrVelocity = Vector3.zero;
			}
		}
		
		rigidBody.velocity = baldrVelocity;
	}
}
