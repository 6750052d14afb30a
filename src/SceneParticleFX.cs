using UnityEngine;

public class SceneParticleFX : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently woken one, so each dress-up scene uses its own.
    /// </summary>
    public static SceneParticleFX Instance
    {
        get;
        private set;
    }

    [SerializeField] private ParticleSystem burstPrefab;
    [SerializeField] private float lifetime = 2f;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Each burst is a new copy, removed after its lifetime.
    /// </summary>
    public void CreateParticleBurst(Vector3 _position)
    {
        ParticleSystem burst = Instantiate(burstPrefab);
        burst.transform.position = _position;
        burst.Play();
        Destroy(burst.gameObject, lifetime);
    }
}
