/*
 * Links two sliders to the audio manager's volumes. On wake the sliders take the current values,
 * and every change writes back through the properties, which clamp and save.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSettings : MonoBehaviour
{
    [SerializeField] private Slider musicSlider, soundSlider;

    private void Awake()
    {
        // Without an audio manager, the sliders stay unbound.
        if (AudioManager.Instance != null)
        {
            musicSlider.value = AudioManager.Instance.MusicVolume;
            soundSlider.value = AudioManager.Instance.SoundVolume;

            musicSlider.onValueChanged.AddListener((value) => AudioManager.Instance.MusicVolume = value);
            soundSlider.onValueChanged.AddListener((value) => AudioManager.Instance.SoundVolume = value);
        }
    }

    public void Close()
    {
        AudioManager.Instance?.PlaySFX("button");
        Destroy(gameObject);
    }
}
