using UnityEngine;

/// <summary>
/// Moves this object in world space with W, A, S and D at targetSpeed units per second. Holding two
/// perpendicular keys adds both vectors, so a diagonal moves at about 1.41 times targetSpeed.
/// </summary>
public class MainLokiController : MonoBehaviour {

    public float targetSpeed = 5f;

	private void Update () {

        if (Input.GetKey(KeyCode.A))
        {
            this.transform.position += Vector3.left * targetSpeed * Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.D))
        {
            this.transform.position += Vector3.right * targetSpeed * Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.W))
        {
            this.transform.position += Vector3.up * targetSpeed * Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.S))
        {
            this.transform.position += Vector3.down * targetSpeed * Time.deltaTime;
        }




		
	}
}
