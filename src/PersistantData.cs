using UnityEngine;

/// <summary>
/// Both methods are empty, so attaching this component does nothing.
/// </summary>
public class PersistantData : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
