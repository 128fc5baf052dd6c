/*
 * Plays a voice clip 3.5 seconds after start and a rules clip at 36 seconds on this object's
 * AudioSource. The right arrow replays the voice clip, the left arrow loads scene 1, and releasing
 * Escape quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PresentationScripts : MonoBehaviour
{
    AudioSource source;
    public AudioClip first;
    public AudioClip second;
    private bool repeat;

    void Start()
    {
        source = GetComponent<AudioSource>();
        Invoke(nameof(PlayVoice), 3.5f);
        // The 36 s cue is fixed at Start, so replaying the voice does not delay it, and the rules
        // clip can cut a replay short.
        Invoke(nameof(PlayRules), 36f);
    }

    void PlayVoice()
    {
        source.clip = first;
        source.Play();
    }

    void PlayRules()
    {
        repeat = false;
        source.clip = second;
        source.Play();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            SceneManager.LoadScene(1);
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            repeat = true;
            PlayVoice();
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
