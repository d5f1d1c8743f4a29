/*
 * Plays close, click and tab-change sounds, each on its own AudioSource, so one sound does not cut
 * off another. Each method sets its clip and then restarts its source.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioBtn : MonoBehaviour {


    public AudioSource audioSource;

    public AudioSource audioSourceClick;

    public AudioSource audioSourceTabChange;

    public AudioClip audioClipClose;
    public AudioClip audioClipClick;
    public AudioClip audioClipTabChange;


    public void playClipClose()
    {
        audioSource.clip = audioClipClose;
        audioSource.Play();
    }
    public void playClipClick()
    {
        audioSourceClick.clip = audioClipClick;
        audioSourceClick.Play();
    }
    public void playClipTabChange()
    {
        audioSourceTabChange.clip = audioClipTabChange;
        audioSourceTabChange.Play();
    }

}
