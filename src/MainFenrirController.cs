using UnityEngine;

/// <summary>
/// Side-scrolling shooter: moves left and right inside the camera's view and fires while Space is
/// held.
/// </summary>
public class MainFenrirController : MonoBehaviour {

	public GameObject fenrirProjectile;
	public float fenrirProjectileSpeed = 5.0f;
	public float projectileFireRate = 5.0f;
	public float fenrirSpeed = 5.0f;
	public float padding = 1f;
	private float xmin = -5f;
	private float xmax = 5f;
	
	void Start () 
	{
		float distanceBetweenCharacterAndCameraOnTheZAxis = 
			transform.position.z - Camera.main.transform.position.z;
		
		// Viewport x 0 and 1 at the character's depth give the world x of the left and right
		// screen edges; padding keeps the sprite that far inside them.
		Vector3 leftMostCoordinatesOfWindowEdge = Camera.main.ViewportToWorldPoint (new Vector3(0f, 0f, distanceBetweenCharacterAndCameraOnTheZAxis));
		Vector3 rightMostCoordinatesOfWindowEdge = Camera.main.ViewportToWorldPoint (new Vector3(1f, 0f, distanceBetweenCharacterAndCameraOnTheZAxis));
		
		xmin = leftMostCoordinatesOfWindowEdge.x + padding;
		xmax = rightMostCoordinatesOfWindowEdge.x - padding;
	}
	
	void Update () 
	{
		// As sprites are 2 dimensional, we can use the keyboard to move the fenrir sprite either left or right.
		
		// We are allowing fenrir to move left or right by pressing "A" or "D" on the keyboard respectively
		if (Input.GetKey (KeyCode.A))
			transform.position += new Vector3 (-fenrirSpeed * Time.deltaTime, 0f, 0f);	
		else if (Input.GetKey (KeyCode.D))
			transform.position += new Vector3 (fenrirSpeed * Time.deltaTime, 0f, 0f);
		

		//We are allowing fenrir to shoot fenrirProjectiles upwards when we press the space bar on the keyboard
		//We are not shooting a fenrirProjectile continuously, using this code to deduce a firing ratio for fenrirProjectiles
		if (Input.GetKeyDown (KeyCode.Space))
			{
			// The tiny first delay fires almost at once, then once every projectileFireRate
			// seconds until Space is released.
			InvokeRepeating("Fire", 0.0000001f, projectileFireRate);
			}
		if (Input.GetKeyUp (KeyCode.Space))
			{
			CancelInvoke("Fire");
			}

		
		// You are able to at will restrict Fenrir's movement by using the below code to clamp the magnitude to which he can move along the X-axis
		float newX = Mathf.Clamp (transform.position.x, xmin, xmax);
		
		transform.position = new Vector3(newX, transform.position.y, transform.position.z);
	}
	//The below code makes fenrirProjectiles fired by Main Fenrir move upwards. You can also decide the move x and y coordinates of the fenrirProjectile
	void Fire()
	{
		// Spawns the projectile padding units above Fenrir.
		GameObject fenrirProjectileInstance = Instantiate (fenrirProjectile, transform.position + new Vector3(0f, padding, 0f), Quaternion.identity) as 
			GameObject;
		fenrirProjectileInstance.GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, fenrirProjectileSpeed, 0);
	}
}
