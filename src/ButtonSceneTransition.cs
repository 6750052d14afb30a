/*
 * Passes a scene name to SceneLoader, with or without an ad first. Plays the button sound only
 * when the loader reports that it accepted the request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonSceneTransition : MonoBehaviour
{
    public void LoadScene(string _sceneName)
    {
        if (SceneLoader.Instance.LoadScene(_sceneName))
        {
            AudioManager.Instance?.PlaySFX("button");
        }
    }

    public void LoadSceneWithAds(string _sceneName)
    {
        if (SceneLoader.Instance.LoadSceneWithAds(_sceneName))
        {
            AudioManager.Instance?.PlaySFX("button");
        }
    }
}
