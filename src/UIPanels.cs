using UnityEngine;

/// <summary>
/// Shows and hides the menus held by the UIManager on the same GameObject. Each Show method hides
/// the panels that would overlap it, so the main, options and pause panels appear one at a time.
/// ShowWarningPanel hides only the pause panel.
/// </summary>
public class UIPanels : MonoBehaviour {

    UIManager uiManager;

    void Awake()
    {
        uiManager = gameObject.GetComponent<UIManager>();
    }

    public void ShowMainMenuPanel()
    {
        uiManager.mainMenu.SetActive(true);

        HidePausePanel();
        HideOptionsPanel();
    }

    public void HideMainMenuPanel()
    {
        uiManager.mainMenu.SetActive(false);
    }

    public void ShowOptionsPanel()
    {
        print("pep pep");
        uiManager.optionsMenu.SetActive(true);

        HidePausePanel();
        HideMainMenuPanel();
    }

    public void HideOptionsPanel()
    {
        uiManager.optionsMenu.SetActive(false);
    }

    /// <summary>
    /// Returns from options to the main menu in scene 1 or to the pause menu in scene 2 and above.
    /// In scene 0 it changes nothing.
    /// </summary>
    public void OptionsMenuSwitch()
    {
        if (Application.loadedLevel == 1)
        {
            ShowMainMenuPanel();
        }

        if (Application.loadedLevel >= 2)
        {
            ShowPausePanel();
        }
    }

    public void ShowPausePanel()
    {
        uiManager.pauseMenu.SetActive(true);

        HideMainMenuPanel();
        HideOptionsPanel();
    }

    public void HidePausePanel()
    {
        uiManager.pauseMenu.SetActive(false);
    }

    public void ShowWarningPanel()
    {
        uiManager.warningMenu.SetActive(true);
        
        HidePausePanel();
    }

    public void HideWarningPanel()
    {
        uiManager.warningMenu.SetActive(false);
    }

}
