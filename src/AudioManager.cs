/*
 * Plays every sound whose object name equals the given name; an unmatched name plays nothing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource[] sounds;

    public void Play(string name)
    {
        foreach (AudioSource sound in sounds)
        {
            if (sound.name == name)
            {
                sound.Play();
            }
        }
    }
}
