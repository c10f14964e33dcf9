using UnityEngine;

/// <summary>
/// Eases the z rotation toward rotateTarget by a deltaTime fraction each frame. The -90 offset aims
/// the local up axis, rather than the right axis, at the target.
/// </summary>
public class RotateToTarget2D : MonoBehaviour
{
    public Transform rotateTarget;

    void Update()
    {
        Vector3 vectorToTarget = rotateTarget.position - transform.position;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg - 90;
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime);
    }
}
