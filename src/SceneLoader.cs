using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// Only the first SceneLoader to wake becomes Instance, and it is kept across scene loads.
    /// </summary>
    public static SceneLoader Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// Set from an accepted request until its scene loads; requests made meanwhile are refused.
    /// </summary>
    private bool loading;

    private void Awake()
    {
        //Singleton
        if (Instance != null)
        {
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        if (Instance == this)
        {
            AdsInterstitial.Instance.Request();
        }
    }

    /// <summary>
    /// The scene loads on the next frame, as the engine's own LoadScene does.
    /// </summary>
    public bool LoadScene(string _sceneName)
    {
        if (loading)
        {
            return false;
        }
        loading = true;
        StartCoroutine(LoadCoroutine(_sceneName, false));
        return true;
    }

    /// <summary>
    /// When the countdown has reached 0, the interstitial is shown first and the scene loads once
    /// it has closed; otherwise as LoadScene.
    /// </summary>
    public bool LoadSceneWithAds(string _sceneName)
    {
        if (loading)
        {
            return false;
        }
        if (AdsClickTracker.AdCountdown > 0)
        {
            return LoadScene(_sceneName);
        }
        loading = true;
        AdsInterstitial.Instance.Display(delegate { StartCoroutine(LoadCoroutine(_sceneName, true)); });
        return true;
    }

    private IEnumerator LoadCoroutine(string _sceneName, bool _afterAd)
    {
        yield return null;
        // Display's own close handler destroys the shown ad after this one's callback, so the next
        // ad is requested a frame later.
        if (_afterAd)
        {
            AdsInterstitial.Instance.Request();
        }
        loading = false;
        SceneManager.LoadScene(_sceneName);
    }
}
