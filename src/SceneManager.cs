using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Exposes public methods that load scenes by name or by the next build index, quit the application
/// and open a URL. LoadNextSceneDelayed uses Invoke to wait delayTimer seconds before loading the
/// next build index.
/// </summary>
public class SceneManager : MonoBehaviour
{

    public float delayTimer;

    public void LoadScene(string name)
    {
        Application.LoadLevel(name);
    }

    public void QuitApplication()
    {
        Application.Quit();
        Debug.Log ("Game Application has been quit");
    }

    public void LoadNextScene()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void LoadNextSceneDelayed()
    {
        Invoke ("LoadNextScene", delayTimer);
    }

    public void OpenURL (string url)
    {
        Application.OpenURL(url);
    }

}
