using UnityEngine;

/// <summary>
/// Destroys every object whose collider enters this 2D trigger, whatever its tag.
/// </summary>
public class Shredder : MonoBehaviour
{
    void OnTriggerEnter2D (Collider2D col)
    {
        Destroy (col.gameObject);
    }
}
