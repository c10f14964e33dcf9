/*
 * Lets the player destroy this object by pressing Space while a Player-tagged collider is inside
 * its 2D trigger. OnTriggerEnter2D and OnTriggerExit2D keep isHittable matched to that overlap,
 * and Update reads it each frame.
 */
using UnityEngine;

public class BaldrTrigger : MonoBehaviour {

    public bool isHittable;

    private MainBaldrController mainBaldrController;
	
    void Awake()
    {
        mainBaldrController = gameObject.GetComponent<MainBaldrController>();
    }

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Space) && isHittable == true)
        {
            Destroy(gameObject);
        }
	}

    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player" && !isHittable)
        {
            isHittable = true;
        }
    }

    void OnTriggerExit2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player" && isHittable)
        {
            isHittable = false;
        }
    }
}
