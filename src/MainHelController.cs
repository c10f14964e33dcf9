/*
 * Moves a 2D character left and right with A and D by shifting its transform. Space adds upward
 * force to its Rigidbody2D only when a 0.1-unit raycast straight down hits groundLayer.
 */
using UnityEngine;

public class MainHelController : MonoBehaviour {

	public LayerMask groundLayer;
	public float helMovementSpeed = 5.0f;
	public float jumpHeight = 5.0f;
	public float skinWidth = 0.2f;
	Rigidbody2D rigidBody;
	
	void Start () 
	{
		rigidBody = GetComponent<Rigidbody2D> ();
	}
	
	void Update () 
	{
		IsGrounded ();
		
		if (Input.GetKey (KeyCode.A))
			transform.position += Vector3.left * helMovementSpeed * Time.deltaTime;
		// These are two separate ifs, so holding A and D together cancels the movement.
		if (Input.GetKey (KeyCode.D))
			transform.position += Vector3.right * helMovementSpeed * Time.deltaTime;
		
		
		if (Input.GetKeyDown (KeyCode.Space) && IsGrounded () == true)
		{
			rigidBody.AddForce (new Vector2 (0, jumpHeight));
		}
	}
	
	public bool IsGrounded ()
	{
		Debug.DrawRay (transform.position, -Vector2.up, Color.red);
		
		if (Physics2D.Raycast (transform.position, -Vector2.up, 0.1f, groundLayer).collider != null)
			return true;
		else
			return false;
	}
}
