using UnityEngine;

/// <summary>
/// Gates the Fenrir mini-game behind a 3D trigger: entering shows a prompt, and pressing E while
/// inside asks GameManager to move to InFenrirInitialized. Both steps require an empty chapter 1
/// curiosity dialogue queue in AudioManager, fenrirCompleted to be false, and a current state other
/// than InFenrirExit. Leaving the trigger hides the prompt and clears isFenrirInteractable.
/// </summary>
public class FenrirInteractionTrigger : MonoBehaviour
{
    public GameObject fenrirInteractionText;

    [HideInInspector]
    public bool isFenrirInteractable;

    private GameManager gameManager;
    private AudioManager audioManager;
    // Use this for initialization
    void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();       
    }

    void Update()
    {
        // The conditions are checked again here, not only on entry, so a press does nothing once
        // fenrirCompleted is true or the state has reached InFenrirExit, even while the prompt is
        // still shown.
        if (Input.GetKeyDown(KeyCode.E) && isFenrirInteractable && !gameManager.fenrirCompleted)
        {
            if (audioManager.chapter01CuriosityDialogue.Count == 0)
            {
                if (gameManager.currentFenrirMiniGameState != GameManager.FenrirMiniGameState.InFenrirExit)
                {
                    gameManager.SetFenrirGameState(GameManager.FenrirMiniGameState.InFenrirInitialized);
                }
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player" && !isFenrirInteractable && !gameManager.fenrirCompleted)
        {
            if (audioManager.chapter01CuriosityDialogue.Count == 0)
            {
                if (gameManager.currentFenrirMiniGameState != GameManager.FenrirMiniGameState.InFenrirExit)
                {
                    isFenrirInteractable = true;
                    fenrirInteractionText.SetActive(true);
                }
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if(collider.gameObject.tag == "Player" && isFenrirInteractable)
        {
            isFenrirInteractable = false;
            fenrirInteractionText.SetActive(false);
        }
    }
}
