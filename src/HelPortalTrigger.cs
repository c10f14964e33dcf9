using UnityEngine;

/// <summary>
/// Sets isHelPortalEntered to true when the Player-tagged object enters this 2D trigger. Nothing
/// here resets it.
/// </summary>
public class HelPortalTrigger : MonoBehaviour
{
    [HideInInspector]
    public bool isHelPortalEntered;


	void OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            isHelPortalEntered = true;
        }
    }
}
