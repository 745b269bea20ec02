using UnityEngine;

/// <summary>
/// Plays the game's sounds; other scripts reach it through <see cref="instance"/>.
/// </summary>
public class Sound : MonoBehaviour
{
    public enum Button { Default }

    public static Sound instance;

    public AudioSource audioSource;
    // One clip for each Button, in the enum's order.
    public AudioClip[] buttonClips;

    void Awake()
    {
        instance = this;
    }

    public void PlayButton(Button type)
    {
        audioSource.PlayOneShot(buttonClips[(int)type]);
    }
}
