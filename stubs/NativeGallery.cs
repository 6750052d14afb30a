// Stand-in for the NativeGallery plug-in, the phone's gallery: there is no phone here. The
// permission state is a setting of this stand-in; a save that is not refused writes a file of the
// asked name into gallery/<album>/ under Application.persistentDataPath.
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission
    {
        Denied,
        Granted,
        ShouldAsk
    }

    public delegate void MediaSaveCallback(string error);

    /// <summary>
    /// The stand-in's setting: ShouldAsk until the player has answered.
    /// </summary>
    public static Permission permission = Permission.ShouldAsk;

    public static Permission CheckPermission(bool readPermissionOnly)
    {
        return permission;
    }

    /// <summary>
    /// The player allows it, unless it was refused for good.
    /// </summary>
    public static Permission RequestPermission(bool readPermissionOnly)
    {
        if (permission == Permission.ShouldAsk)
        {
            permission = Permission.Granted;
        }
        return permission;
    }

    /// <summary>
    /// The file's content does not matter: there are no pixels here.
    /// </summary>
    public static Permission SaveImageToGallery(Texture2D existingImage, string album, string filename, MediaSaveCallback callback = null)
    {
        if (RequestPermission(false) == Permission.Denied)
        {
            return Permission.Denied;
        }
        string folder = Path.Combine(Application.persistentDataPath, "gallery", album);
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, filename), new byte[0]);
        Debug.Log("Saved " + Path.Combine(folder, filename));
        callback?.Invoke(null);
        return Permission.Granted;
    }
}
