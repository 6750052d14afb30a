using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the game keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game at the menu, as first launched: no saved prefs, the game's statics as
/// they were before it ran, the gallery not yet asked.
/// </summary>
public abstract class GameTest
{
    private static readonly Dictionary<FieldInfo, object> launchStatics = typeof(AudioManager).Assembly.GetTypes()
        .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => !field.IsLiteral && !field.IsInitOnly)
        .ToDictionary(field => field, field => field.GetValue(null));

    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        NativeGallery.permission = NativeGallery.Permission.ShouldAsk;
        Relaunch();
    }

    /// <summary>
    /// The game starts again; saved prefs stay.
    /// </summary>
    protected static void Relaunch()
    {
        foreach (KeyValuePair<FieldInfo, object> field in launchStatics)
        {
            field.Key.SetValue(null, field.Value);
        }
        Game.Start();
    }

    /// <summary>
    /// As typed lines: each is tapped, then one second passes.
    /// </summary>
    protected static void Tap(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Tap(line);
            Game.Pass();
        }
    }

    protected static Image Image(string name) => GameObject.Find(name).GetComponent<Image>();

    protected static string Sprite(string name) => Image(name).sprite.name;

    protected static string Icon(string slot) => GameObject.Find(slot).transform.GetChild(0).GetComponent<Image>().sprite.name;

    protected static int Count<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().Length;

    /// <summary>
    /// The height of the newest particle burst.
    /// </summary>
    protected static float Burst() => UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Last().transform.position.y;

    protected static string EmptyAlbum(params string[] album)
    {
        string folder = Path.Combine(new[] { Application.persistentDataPath, "gallery" }.Concat(album).ToArray());
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
        return folder;
    }
}
