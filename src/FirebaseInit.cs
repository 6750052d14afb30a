/*
 * Checks Firebase dependencies on wake. Only if they are available does it store the default app
 * in a static property; otherwise it logs the status and App stays null.
 */
using UnityEngine;
using Firebase;

public class FirebaseInit : MonoBehaviour
{
    public static FirebaseApp App
    {
        get;
        private set;
    }

    private void Awake()
    {
        // This continuation runs after the asynchronous check, so App stays null until the check
        // completes.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            var dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                App = FirebaseApp.DefaultInstance;
                Debug.Log("The firebase can be used");
            }
            else
            {
                Debug.LogError(string.Format("Could not resolve all Firebase dependencies: {0}",
                    dependencyStatus));
                // Firebase Unity SDK is not safe to use here.
            }
        });
    }
}
