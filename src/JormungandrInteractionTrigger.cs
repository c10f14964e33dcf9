using UnityEngine;

/// <summary>
/// Gates the Jormungandr mini-game behind a 3D trigger: entering shows a prompt, and pressing E
/// inside asks GameManager for InJormungandrInitialized. Both steps require an empty chapter 2
/// excitement dialogue queue in AudioManager and a current state other than InJormungandrExit.
/// Leaving the trigger hides the prompt and clears the flag.
/// </summary>
public class JormungandrInteractionTrigger : MonoBehaviour
{

    public GameObject jormungandrInteractionText;

    [HideInInspector]
    public bool isJormungandrInteractable;

    private GameManager gameManager;
    private AudioManager audioManager;

    void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }


    void Update()
    {
        // The checks are repeated on the key press, so pressing E after the state reaches
        // InJormungandrExit does nothing even while the prompt is still visible.
        if (Input.GetKeyDown(KeyCode.E) && isJormungandrInteractable)
        {
            if (audioManager.chapter02ExcitementDialogue.Count == 0)
            {
                if (gameManager.currentJormungandrMiniGameState != GameManager.JormungandrMiniGameState.InJormungandrExit)
                {
                    gameManager.SetJormungandrGameState(GameManager.JormungandrMiniGameState.InJormungandrInitialized);
                }
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // If the dialogue queue still holds entries on entry, the prompt stays hidden until the
        // player leaves and enters again.
        if (collider.gameObject.tag == "Player" && !isJormungandrInteractable)
        {
            if (audioManager.chapter02ExcitementDialogue.Count == 0)
            {
                if (gameManager.currentJormungandrMiniGameState != GameManager.JormungandrMiniGameState.InJormungandrExit)
                {
                    isJormungandrInteractable = true;
                    jormungandrInteractionText.SetActive(true);
                }
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Player" && isJormungandrInteractable)
        {
            isJormungandrInteractable = false;
            jormungandrInteractionText.SetActive(false);
        }
    }
}
