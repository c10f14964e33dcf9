/*
 * Mouse-look on the object's own rotation. Yaw and pitch add up from mouse movement, with Mouse Y
 * subtracted so pushing the mouse up looks up. SmoothDamp makes the applied angles lag by about
 * 0.1 s, and neither angle is clamped.
 */
using UnityEngine;

public class MainFirstPersonControllerDemo : MonoBehaviour {
	
	public float mouseSensitivity = 5;
	private float mouseSmoothDamp = 0.1f;
	private float xAxisRotation, yAxisRotation, currentXAxisRotation, currentYAxisRotation, xRotationVelocity, yRotationVelocity;
	
	void Update () 
	{
		yAxisRotation += Input.GetAxis ("Mouse X") * mouseSensitivity;
		xAxisRotation -= Input.GetAxis ("Mouse Y") * mouseSensitivity;
		currentXAxisRotation = Mathf.SmoothDamp (currentXAxisRotation, xAxisRotation, ref xRotationVelocity, mouseSmoothDamp);
		currentYAxisRotation = Mathf.SmoothDamp (currentYAxisRotation, yAxisRotation, ref yRotationVelocity, mouseSmoothDamp);
		transform.rotation = Quaternion.Euler (currentXAxisRotation, currentYAxisRotation, 0);
	}
}
