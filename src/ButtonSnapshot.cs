/*
 * Captures the screen into the device gallery while hiding chosen UI images. Screenshot and
 * Screenshot2 both run NativeSnapshot; Screenshot2 first checks write permission and asks for it
 * if needed. NativeSnapshot hides the images, waits until the frame has rendered, copies the
 * screen into a texture, saves it through NativeGallery, and shows the images again one frame
 * later. The button turns red whenever permission is found denied. ScreenshotCoroutine is a
 * separate file-based route using Android storage paths and a broadcast.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonSnapshot : MonoBehaviour
{
    [SerializeField] private Image[] objectsToHide;

    private void Awake()
    {
        // Tints this button's own Image red at startup when permission is already denied.
        if (NativeGallery.CheckPermission(false) == NativeGallery.Permission.Denied)
        {
            this.GetComponent<Image>().color = Color.red;
        }
    }

    public void Screenshot()
    {
        StartCoroutine(NativeSnapshot(Application.productName));
    }

    public void Screenshot2()
    {
        Debug.Log(NativeGallery.CheckPermission(false));
        // ShouldAsk triggers a request. The status is then read again below, not reused, before
        // deciding what to do.
        if (NativeGallery.CheckPermission(false) == NativeGallery.Permission.ShouldAsk)
        {
            NativeGallery.RequestPermission(false);
        }

        if (NativeGallery.CheckPermission(false) == NativeGallery.Permission.Granted)
        {
            StartCoroutine(NativeSnapshot("Pictures/" + Application.productName));
        }
        else if (NativeGallery.CheckPermission(false) == NativeGallery.Permission.Denied)
        {
            this.GetComponent<Image>().color = Color.red;
        }
    }
    public System.Collections.IEnumerator NativeSnapshot(string _album)
    {
        foreach (Image img in objectsToHide)
        {
            img.enabled = false;
        }

        // Waiting for the end of the frame lets the hidden images drop out of the rendered frame
        // before ReadPixels copies it.
        yield return new WaitForEndOfFrame();

        AudioManager.Instance?.PlaySFX("snapshot");

        // The texture matches the full screen size, RGB24 with no mipmaps, and is filled from the
        // bottom-left origin.
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        // The file name is the local time, from year down to second, followed by .png.
        Debug.Log("Permission result: " + NativeGallery.SaveImageToGallery(texture, _album, System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".png", null));
        Destroy(texture);

        // One more frame passes before the hidden images are restored.
        yield return null;

        foreach (Image img in objectsToHide)
        {
            img.enabled = true;
        }
    }

    private System.Collections.IEnumerator ScreenshotCoroutine()
    {
        foreach (Image img in objectsToHide)
        {
            img.enabled = false;
        }

        yield return null;

        AudioManager.Instance?.PlaySFX("snapshot");

        string filename = Application.productName + " " + System.DateTime.Now.Hour + "-" + System.DateTime.Now.Minute + "-" + System.DateTime.Now.Second + ".png";

        // Default location where the screenshot is saved is here: lol
        string defaultLocation = Application.persistentDataPath + "/";
        // Screenshots end up in a Pictures subfolder named after the product, which is created if
        // it does not exist.
        string mainLocation = "/storage/emulated/0/Pictures/" + Application.productName + "/";

        if (!System.IO.Directory.Exists(mainLocation))
        {
            System.IO.Directory.CreateDirectory(mainLocation);
        }

        // A bare file name makes the capture write under the persistent data path. The one-second
        // wait lets the file exist before it is moved.
        ScreenCapture.CaptureScreenshot(filename);

        yield return new WaitForSeconds(1f);

        System.IO.File.Move(defaultLocation + filename, mainLocation + filename);

        foreach (Image img in objectsToHide)
        {
            img.enabled = true;
        }

        yield return null;

        // Refresh Media Files
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // The saved file's path is passed as a file URI inside the broadcast intent.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + mainLocation + filename);
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.intent.action.MEDIA_MOUNTED", uriObject);
        unity.Call("sendBroadcast", intentObject);
    }
}
