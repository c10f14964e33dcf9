using UnityEngine;

/// <summary>
/// Draws a full-screen texture whose alpha changes over time; direction -1 fades in, 1 fades out.
/// </summary>
public class SceneFader : MonoBehaviour {

    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.8f;

    private int drawDepth = -1000;
    /// <summary>
    /// Starting fully opaque and fading toward clear means each scene opens from the texture.
    /// </summary>
    private float alphaValue = 1.0f;
    private int fadeDirection = -1;

    void OnGUI ()
    {

        //fade out/in the alpha value using a direction, a speed, and Time.deltatime to convert the operation to seconds
        alphaValue += fadeDirection * fadeSpeed * Time.deltaTime;
        // force (clamp) the number btw 0 and 1 because the GUI.color uses alpha values between 0 and 1

        alphaValue = Mathf.Clamp01 (alphaValue);
        
        GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alphaValue);
        // The large negative depth draws this texture over other OnGUI elements.
        GUI.depth = drawDepth;
        GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    public float BeginFade (int direction)
    {
        fadeDirection = direction;
        // Returns fadeSpeed, not the fade duration; at 0.8 a full fade takes 1 / 0.8 = 1.25
        // seconds.
        return (fadeSpeed);

    }

    void OnLevelWasLoaded ()
    {
        // Restarts the fade-in after each load; alpha is reset only if this object is new to the
        // scene.
        BeginFade(-1);
    }
}
