using UnityEngine;

/// <summary>
/// Turns this sprite to one of four facings on key presses: A shows it unflipped at 0 degrees, D
/// mirrors x, and W and S rotate it to 270 and 90 degrees about z.
/// </summary>
public class RotateJormungandr : MonoBehaviour {

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {

            // Up and down always use the unflipped sprite, because a mirrored one is reset to
            // scale 1 first. The exact comparisons with 1 and -1 hold only while this script is
            // the one setting the scale; any other x scale makes W and S do nothing.
            if (transform.localScale.x == 1)
            {
                transform.eulerAngles = new Vector3(0, 0, 270);
            }

            else if (transform.localScale.x == -1)
            {
                transform.localScale = new Vector3(1, 1, 1);
                transform.eulerAngles = new Vector3(0, 0, 270);
            }
        }


        if (Input.GetKeyDown(KeyCode.S))
        {
            if (transform.localScale.x == 1)
            {
                transform.eulerAngles = new Vector3(0, 0, 90);
            }

            else if (transform.localScale.x == -1)
            {
                transform.localScale = new Vector3(1, 1, 1);
                transform.eulerAngles = new Vector3(0, 0, 90);
            }
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            transform.localScale = new Vector3(1, 1, 1);
            transform.eulerAngles = new Vector3(0, 0, 0);
        }


        if (Input.GetKeyDown(KeyCode.D))
        {
            transform.localScale = new Vector3(-1, 1, 1);
            transform.eulerAngles = new Vector3(0, 0, 0);
        }



	}
}
