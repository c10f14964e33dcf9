using UnityEngine;

/// <summary>
/// Gates the Loki mini-game behind a 3D trigger: entering shows a prompt, and pressing E inside
/// asks GameManager for InLokiInitialized. Both steps require an empty chapter 4 desperation
/// dialogue queue in AudioManager and a current state other than InLokiExit. Leaving the trigger
/// hides the prompt and clears isLokiInteractable.
/// </summary>
public class LokiInteractionTrigger : MonoBehaviour {

    public GameObject lokiInteractionText;

    [HideInInspector]
    public bool isLokiInteractable;

    private GameManager gameManager;
    private AudioManager audioManager;

    void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    void Update()
    {
        // Logs one of two messages every frame, depending on whether gameManager was found in
        // Awake.
        if (gameManager == null)
        {
            print("fuck");
        }

        if (gameManager != null)
        {
            print ("shit");
        }


        // The dialogue and state checks are repeated here, so a press after the state reaches
        // InLokiExit does nothing even if the prompt is still shown.
        if (Input.GetKeyDown(KeyCode.E) && isLokiInteractable)
        {
            if (audioManager.chapter04DesperationDialogue.Count == 0)
            {
                if (gameManager.currentLokiMiniGameState != GameManager.LokiMiniGameState.InLokiExit)
                {
                    gameManager.SetLokiGameState(GameManager.LokiMiniGameState.InLokiInitialized);
                    print("Press button bro");
                }
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // If the dialogue queue is not empty on entry, the prompt stays hidden until the player
        // leaves and re-enters.
        if (collider.gameObject.tag == "Player" && !isLokiInteractable)
        {
            if (audioManager.chapter04DesperationDialogue.Count == 0)
            {
                if (gameManager.currentLokiMiniGameState != GameManager.LokiMiniGameState.InLokiExit)
                {
                    isLokiInteractable = true;
                    lokiInteractionText.SetActive(true);
                }
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Player" && isLokiInteractable)
        {
            isLokiInteractable = false;
            lokiInteractionText.SetActive(false);
        }
    }
}
