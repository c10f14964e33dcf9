using UnityEngine;

/// <summary>
/// Turns this object every frame so that its forward axis faces rotateTarget.
/// </summary>
public class RotateToTarget : MonoBehaviour
{
    public Transform rotateTarget;

    void Update()
    {
        transform.LookAt (rotateTarget); 
    }

}
