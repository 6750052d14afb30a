/*
 * Plays the button sound, then either destroys this menu object or quits the application.
 */
using UnityEngine;

public class MenuExit : MonoBehaviour
{
    public void Close()
    {
        AudioManager.Instance?.PlaySFX("button");
        Destroy(gameObject);
    }

    public void ExitGame()
    {
        AudioManager.Instance?.PlaySFX("button");
        Application.Quit();
    }
}
