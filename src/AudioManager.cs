/*
 * Keeps one persistent audio hub. Awake claims the static instance, survives scene loads, builds
 * an id-to-clip lookup from the inspector list and loads the saved volumes. The volume properties
 * clamp values to 0..1 and save them to player prefs. PlaySFX spawns a short-lived SFX child at
 * the current sound volume. If another instance wakes later, the first one stays as Instance.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance
    {
        get;
        private set;
    }

    [System.Serializable]
    public struct SoundLibraryEntry
    {
        public string id;
        public AudioClip clip;
    }

    private AudioSource player;

    [SerializeField] private SFX sfxPrefab;
    [SerializeField] private List<SoundLibraryEntry> sounds;
    private Dictionary<string, AudioClip> soundLibrary;

    private float musicVolume, soundVolume;
    public float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            // The clamp stores a value of 1.4 as 1. Music volume is applied to the source at once.
            musicVolume = Mathf.Clamp(value, 0f, 1f);
            PlayerPrefs.SetFloat("music", musicVolume);
            player.volume = musicVolume;
        }
    }
    public float SoundVolume
    {
        get { return soundVolume; }
        set
        {
            soundVolume = Mathf.Clamp(value, 0f, 1f);
            PlayerPrefs.SetFloat("sound", soundVolume);
        }
    }

    private void Awake()
    {
        //Singleton
        if (Instance != null)
        {
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        player = GetComponent<AudioSource>();

        soundLibrary = new Dictionary<string, AudioClip>();
        foreach (SoundLibraryEntry entry in sounds)
        {
            // When ids repeat, the first entry wins and later ones are skipped.
            if (!soundLibrary.ContainsKey(entry.id))
            {
                soundLibrary.Add(entry.id, entry.clip);
            }
        }

        CheckAudioSettings();
    }

    private void CheckAudioSettings()
    {
        // Any missing key defaults to full volume, 1, before the values are read.
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetFloat("music", 1f);
        }
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetFloat("sound", 1f);
        }

        musicVolume = PlayerPrefs.GetFloat("music");
        soundVolume = PlayerPrefs.GetFloat("sound");

        player.volume = musicVolume;
    }

    public void PlaySFX(string id)
    {
        AudioClip clip;
        // The indexer throws for an id that is not in the list. The null check only skips entries
        // that have no clip assigned.
        clip = soundLibrary[id];
        if (clip == null)
        {
            return;
        }

        SFX sfx = Instantiate(sfxPrefab).Initialize(clip, SoundVolume);
        sfx.transform.SetParent(transform, false);
        sfx.Play();
    }
}
