using UnityEngine;

/// <summary>
/// Gates the Hel mini-game behind a 3D trigger: entering shows a prompt, and pressing E inside asks
/// GameManager for InHelInitialized. Both steps require an empty chapter 3 bargaining dialogue
/// queue and a current Hel state other than InHelExit. Leaving the trigger hides the prompt.
/// </summary>
public class HelInteractionTrigger : MonoBehaviour
{

    public GameObject helInteractionText;

    [HideInInspector]
    public bool isHelInteractable;

    private GameManager gameManager;
    private AudioManager audioManager;

    void Awake ()
    {
        gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
        audioManager = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<AudioManager> ();
    }

    void Update ()
    {
        // Because the checks are repeated here, a press after the state turns InHelExit does
        // nothing even if the prompt stayed visible.
        if (Input.GetKeyDown (KeyCode.E) && isHelInteractable)
        {
            if (audioManager.chapter03BargainingDialogue.Count == 0)
            {
                if (gameManager.currentHelMiniGameState != GameManager.HelMiniGameState.InHelExit)
                {
                    gameManager.SetHelGameState (GameManager.HelMiniGameState.InHelInitialized);
                }
            }
        }
    }

    void OnTriggerEnter (Collider collider)
    {
        // If the dialogue queue is not empty on entry, the prompt stays hidden until the player
        // leaves and enters again.
        if (collider.gameObject.tag == "Player" && !isHelInteractable)
        {
            if (audioManager.chapter03BargainingDialogue.Count == 0)
            {
                if (gameManager.currentHelMiniGameState != GameManager.HelMiniGameState.InHelExit)
                {
                    isHelInteractable = true;
                    helInteractionText.SetActive (true);
                }
            }
        }
    }

    void OnTriggerExit (Collider collider)
    {
        if (collider.gameObject.tag == "Player" && isHelInteractable)
        {
            isHelInteractable = false;
            helInteractionText.SetActive (false);
        }
    }
}
