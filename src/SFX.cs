/*
 * Plays one clip on its own object that survives scene loads. Initialize fetches the AudioSource
 * and sets the clip and volume, so it must run before Play. Play starts playback and a coroutine
 * that destroys the object two seconds after the clip's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SFX : MonoBehaviour
{
    private AudioSource player;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public SFX Initialize(AudioClip _clip, float _volume)
    {
        player = GetComponent<AudioSource>();
        player.clip = _clip;
        player.volume = _volume;
        return this;
    }

    private Coroutine playCoroutine;

    public void Play()
    {
        // Repeat calls are ignored once playback has started.
        if (playCoroutine != null)
        {
            return;
        }
        player.Play();
        playCoroutine = StartCoroutine(DestroyOnEndCoroutine(2f));
    }

    private IEnumerator DestroyOnEndCoroutine(float _delay)
    {
        yield return new WaitForSeconds(player.clip.length);
        yield return new WaitForSeconds(_delay);
        Destroy(gameObject);
    }
}
