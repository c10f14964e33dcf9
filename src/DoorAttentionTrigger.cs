/*
 * Tracks whether the Player-tagged object is inside this 3D trigger and exposes that as
 * isPlayerAttentive. A debug cube shows the state by colour: black at start, green on entry and
 * red on exit.
 */
using UnityEngine;

public class DoorAttentionTrigger : MonoBehaviour
{

    public GameObject debugAttentionCube;

    public MeshRenderer debugAttentionCubeMeshRenderer;

    [HideInInspector]
    public bool isPlayerAttentive;

    public bool debugActive;

    // Use this for initialization
    void Awake()
    {
        // The renderer is looked up by scene name, which overwrites any inspector value, so a
        // scene object named DebugAttentionCube must exist or Awake throws on the null result.
        debugAttentionCubeMeshRenderer = GameObject.Find ("DebugAttentionCube").GetComponent<MeshRenderer> ();
        debugAttentionCubeMeshRenderer.material.color = Color.black;
        if (debugActive)
        {
            debugAttentionCube.SetActive(true);
        }
        else
        {
            debugAttentionCube.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player" && !isPlayerAttentive)
        {
            isPlayerAttentive = true;
            debugAttentionCubeMeshRenderer.material.color = Color.green;

        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Player" && isPlayerAttentive)
        {
            isPlayerAttentive = false;
            debugAttentionCubeMeshRenderer.material.color = Color.red;
        }
    }
}
