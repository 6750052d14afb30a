/*
 * Closes this menu by destroying its object after playing the button sound.
 */
using UnityEngine;

public class MenuPrivacy : MonoBehaviour
{
    public void Close()
    {
        AudioManager.Instance?.PlaySFX("button");
        Destroy(gameObject);
    }
}
