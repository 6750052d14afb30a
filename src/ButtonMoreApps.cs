/*
 * Plays the button sound, then opens a fixed store page address through the platform.
 */
using UnityEngine;

public class ButtonMoreApps : MonoBehaviour
{
    public void OpenMoreApps()
    {
        AudioManager.Instance?.PlaySFX("button");
        Application.OpenURL("https://play.google.com/store/apps/developer?id=IxneVan+Studio");
    }
}
