/*
 * Plays one of three clips once on the object's AudioSource, fetched anew on each call; without
 * one the call throws.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioClip ClickSound;
    public AudioClip ActiveSound;
    public AudioClip FailureSound;

    public void PlayClickSound() {
        GetComponent<AudioSource>().PlayOneShot(ClickSound);
    }

    public void PlayActiveSound() {
        GetComponent<AudioSource>().PlayOneShot(ActiveSound);
    }

    public void PlayFailureSound() {
        GetComponent<AudioSource>().PlayOneShot(FailureSound);
    }
}
