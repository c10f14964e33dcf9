/*
 * Moves a first-person player that has a Rigidbody. Mouse X turns the body, mouse Y tilts the
 * camera, and the keyboard axes set a smoothed local velocity that FixedUpdate applies. A downward
 * raycast decides whether a jump is allowed.
 */
using UnityEngine;

public class MainFirstPersonController : MonoBehaviour {
	
	public LayerMask ground;
	public Camera playerMainCamera;
	public float mouseSensitivityX = 250;
	public float mouseSensitivityY = 250;
	public float movementSpeed = 6;
	public float movementDampeningTime = 0.15f;
	public float jumpForce = 220;
	bool isGrounded;
	Vector3 movementAmount;
	Vector3 smoothMovementVelocity;
	float verticalMouseRotation;
	Rigidbody playerRigidbody;
	
	//Sets the right variables to that which I need by accessing my players RigidBody3D componenet
	void Awake () 
	{
		playerRigidbody = GetComponent<Rigidbody> ();
	}
	
	void Update () 
	{
		transform.Rotate (Vector3.up * Input.GetAxis ("Mouse X") * mouseSensitivityX * Time.deltaTime);
		
		verticalMouseRotation += Input.GetAxis ("Mouse Y") * mouseSensitivityY * Time.deltaTime;
		// Pitch stays between -40 and 40 degrees. Multiplying by Vector3.left negates it, so
		// moving the mouse up tilts the camera up.
		verticalMouseRotation = Mathf.Clamp (verticalMouseRotation, -40f, 40f);
		playerMainCamera.transform.localEulerAngles = Vector3.left * verticalMouseRotation;
		
		//Limits the movement of my player across the horizontal and vertical axis
		float inputX = Input.GetAxisRaw ("Horizontal");
		float inputZ = Input.GetAxisRaw ("Vertical");
		
		// Normalizing keeps diagonal input from being faster. SmoothDamp then eases toward the
		// target over about 0.15 s.
		Vector3 movementDirection = new Vector3 (inputX, 0, inputZ).normalized;
		Vector3 targetMovementAmount = movementDirection * movementSpeed;
		movementAmount = Vector3.SmoothDamp (movementAmount, targetMovementAmount, ref smoothMovementVelocity, movementDampeningTime);
		
		// isGrounded still holds the previous frame's raycast, because the check below runs after
		// this jump test.
		if (Input.GetButtonDown ("Jump") && isGrounded) {
			
			playerRigidbody.AddForce(transform.up * jumpForce);
		}
		
		Ray groundedRay = new Ray(transform.position, -transform.up);
		RaycastHit hit;
		
		if (Physics.Raycast(groundedRay, out hit, 1.1f, ground))
		{
			isGrounded = true;
		} 
		else
		{
			isGrounded = false;
		}
	}
	
	void FixedUpdate () 
	{
		// At speed 6 with a 0.02 s fixed step, full input moves the player 0.12 units per physics
		// step.
		Vector3 localMove = transform.TransformDirection (movementAmount) * Time.fixedDeltaTime;
		playerRigidbody.MovePosition (playerRigidbody.position + localMove);
	}
}
