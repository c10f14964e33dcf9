/*
 * Shows the door prompt text while the Player-tagged object stands inside this 3D trigger, but
 * only if the AudioManager's dialoguePlayer is not playing at the moment of entry.
 * isPlayerInteracting mirrors the prompt's visibility, and a debug cube turns green or red with
 * it.
 */
using UnityEngine;

public class DoorInteractionTrigger : MonoBehaviour
{

    public GameObject debugInteractionCube;

    public MeshRenderer debugInteractionCubeMeshRenderer;

    public GameObject doorInteractionText;

    [HideInInspector]
    public bool isPlayerInteracting;

    public bool debugActive;

    private AudioManager audioManager;

    // Use this for initialization
    void Awake()
    {
        debugInteractionCubeMeshRenderer = GameObject.Find("DebugInteractionCube").GetComponent<MeshRenderer>();
        debugInteractionCubeMeshRenderer.material.color = Color.black;
        doorInteractionText.SetActive(false);
        // Requires an object tagged AudioManager that carries an AudioManager component, because
        // its dialoguePlayer is checked on every entry.
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();

        if (debugActive)
        {
            debugInteractionCube.SetActive(true);
        }
        else
        {
            debugInteractionCube.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // An entry during dialogue is ignored and not retried later, so the player must leave and
        // re-enter to see the prompt.
        if (collider.gameObject.tag == "Player" && !isPlayerInteracting && !audioManager.dialoguePlayer.isPlaying)
        {
            isPlayerInteracting = true;
            doorInteractionText.SetActive(true);
            debugInteractionCubeMeshRenderer.material.color = Color.green;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Player" && isPlayerInteracting)
        {
            isPlayerInteracting = false;
            doorInteractionText.SetActive(false);
            debugInteractionCubeMeshRenderer.material.color = Color.red;
        }
    }
}
