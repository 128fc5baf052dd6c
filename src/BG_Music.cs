/*
 * Plays the assigned clip on a looping AudioSource on this GameObject; Awake fetches the source so
 * that Start can use it.
 */
using UnityEngine;

public class BG_Music : MonoBehaviour
{
    AudioSource source;
    public AudioClip clip;

    // Use this for initialization
    void Awake()
    {
        // Needs an AudioSource on the same GameObject.
        source = GetComponent<AudioSource>();

    }
    void Start()
    {
        PlayAudio(clip);

    }
    void PlayAudio(AudioClip myClip)
    {
        myClip = clip;
            source.loop = true;
            source.playOnAwake = true;
            source.clip = myClip;
            source.Play();
    }
}
