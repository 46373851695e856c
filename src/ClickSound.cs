using UnityEngine;

/// <summary>
/// Plays the AudioSource on its own object, only while the Sound setting is "On".
/// </summary>
public class ClickSound : MonoBehaviour
{
    public void Audioplay()
    {
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
