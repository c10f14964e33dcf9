using UnityEngine;

/// <summary>
/// Toggles pause with the Cancel button only while UIManager reports inGame. DoPause freezes
/// Time.timeScale at 0 and shows the pause panel through UIPanels, and UnPause restores a scale of
/// 1 and hides the panel. UIPanels and UIManager must sit on the same GameObject.
/// </summary>
public class PauseManager : MonoBehaviour {

    private UIPanels uiPanels;

    [HideInInspector]
    public bool isPaused;

    private UIManager uiManager;

    void Awake()
    {
        uiPanels = GetComponent<UIPanels>();
        uiManager = GetComponent<UIManager>();
    }

	// Update is called once per frame
	void Update () {
        if (Input.GetButtonDown("Cancel") && isPaused == false && uiManager.currentUIState == UIManager.UIState.inGame)
        {
            DoPause();
        }

        else if (Input.GetButtonDown("Cancel") && isPaused == true && uiManager.currentUIState == UIManager.UIState.inGame)
        {
            UnPause();
        }

	}

    public void DoPause ()
    {
        isPaused = true;

        Time.timeScale = 0f;

        uiPanels.ShowPausePanel();

        Debug.Log("Game is paused");
    }

    public void UnPause ()
    {
        isPaused = false;

        Time.timeScale = 1f;

        uiPanels.HidePausePanel();

        Debug.Log("Game is unpaused");
    }
}
