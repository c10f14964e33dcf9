using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MainJormungandrController : MonoBehaviour {

	public float movementSpeed = 10;
	public GameObject jormungandrTail;
	[HideInInspector]
	public int jormungandrFoodCounter = 0;
	[HideInInspector]
	public bool tailDefeated = false;
	Vector2 moveDirection = Vector2.left;
	List<Transform> tail = new List<Transform>();
	bool isEaten = false;
	

	void Start () 
	{
		// The snake moves in fixed steps every 0.3 s rather than every frame.
		InvokeRepeating ("Move", 0.3f, 0.3f);
	}
	
	void Update () 
	{
		if (Input.GetKey (KeyCode.A))
			moveDirection = Vector2.left;
		
		else if (Input.GetKey (KeyCode.D))
			moveDirection = Vector2.right;
		
		else if (Input.GetKey (KeyCode.W))
			moveDirection = Vector2.up;
		
		else if (Input.GetKey (KeyCode.S))
			moveDirection = Vector2.down;

		// Speed changes only on even food counts; at 10 the tail is marked defeated, which ends
		// the mini-game.
		if (jormungandrFoodCounter == 2) {
			movementSpeed = 30;
		} else if (jormungandrFoodCounter == 4) 
		{
			movementSpeed = 40;
		} else if (jormungandrFoodCounter == 6) 
		{
			movementSpeed = 60;
		} else if (jormungandrFoodCounter == 8) 
		{
			movementSpeed = 70;
		} else if (jormungandrFoodCounter == 10)
		{
			tailDefeated = true;
		}

				print(tailDefeated);
	}
	
	void Move () 
	{
		//This part of the code detects and renders the head of the Jormungandr
		Vector2 old = new Vector2 (transform.position.x, transform.position.y);
		// The step size uses the fixed time step, not the last frame's deltaTime, so the distance of
		// each step does not change with frame rate.
		transform.Translate (moveDirection * movementSpeed * Time.fixedDeltaTime, Space.World);
		
		//This part of the code accounts for the Jormungandr eating the Jormungandr food;
		if (isEaten) 
		{
			// After eating, a new segment fills the head's old spot, so the tail grows by one.
			GameObject gap = (GameObject)Instantiate (jormungandrTail, old, Quaternion.identity);
			tail.Insert(0, gap.transform);
			isEaten = false;
			
		}else if (tail.Count > 0) 
		{
			// Otherwise the last segment moves to where the head was and goes to the front of the
			// list, so the tail follows without moving every piece.
			tail.Last ().position = old;
			
			tail.Insert (0, tail.Last ());
			tail.RemoveAt (tail.Count - 1);
		}
	}
	
	void OnTriggerEnter2D (Collider2D col)
	{
		// Food is recognized by the object's name, not by a tag, so renamed food is not eaten.
		if (col.name.StartsWith ("JormungandrFood"))
		{
			isEaten = true;
			jormungandrFoodCounter+=1;
			Destroy(col.gameObject);
		}
	}
}
