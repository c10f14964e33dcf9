using UnityEngine;

/// <summary>
/// Moves sideways at a constant speed and reverses at the camera's horizontal view edges, inset by
/// padding.
/// </summary>
public class MainOdinController : MonoBehaviour
{
	public GameObject odinProjectile;

	public float odinSpeed = 5f;
	public float padding = 1f;
	private bool isMovingRight = true;
	
	private float xmin;
	private float xmax;
	
	void Start ()
	{
		// The distance along z makes ViewportToWorldPoint return points on the object's own depth
		// plane. The bounds are computed once, so later camera moves or resizes are not tracked.
		float distance = transform.position.z - Camera.main.transform.position.z;
		
		Vector3 leftMost = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance));
		Vector3 rightMost = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance));
		
		xmin = leftMost.x;
		xmax = rightMost.x;
	}
	
	void Update ()
	{
		if (isMovingRight)
		{
			transform.position += new Vector3 (odinSpeed * Time.deltaTime, 0, 0);
		}
		else
		{
			transform.position += new Vector3 (-odinSpeed * Time.deltaTime, 0, 0);
		}
		
		float rightBound = transform.position.x + padding;
		float leftBound = transform.position.x - padding;
		
		// Direction turns back toward the view on the frame the overshoot is detected, with no
		// clamping, so the object can sit past a bound until it has walked back inside.
		if (leftBound < xmin || rightBound > xmax)
		{
			isMovingRight = leftBound < xmin;
		}
	}
}
