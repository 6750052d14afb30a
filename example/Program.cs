// The host's part: builds the game's four scenes from code, as the engine would load them from the
// editor's files, takes the player's taps as lines of standard input and prints what the screen
// shows. Sprites and clips are blank placeholders, known by their names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Set by the Application.quitting handler below and cleared by Start; Main checks it right
    /// after each tap, so a quit ends the loop before any more frames run or the screen is printed
    /// again.
    /// </summary>
    public static bool Quit { get; private set; }

    static Game()
    {
        // Subscribed in the static constructor, which runs once per process, so calling Start
        // again for a fresh game does not add a second handler.
        Application.quitting += () => Quit = true;
    }

    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        // Ends when standard input closes and ReadLine gives null; each line is one tap, then one
        // second of frames, then a fresh screen.
        while ((line = Console.ReadLine()) != null)
        {
            Tap(line);
            if (Quit)
            {
                Console.WriteLine("The game quits.");
                return;
            }
            // Time passes after the tap so that the work it starts on later frames is done before
            // the screen is printed: Start calls, coroutines such as SceneLoader's one-frame-late
            // load, and delayed destroys.
            Pass();
            Console.Write(Screen());
        }
    }

    /// <summary>
    /// A fresh engine with the four scenes, at the menu.
    /// </summary>
    public static void Start()
    {
        // Reset destroys kept objects too, so a SceneLoader.Instance left from an earlier game
        // then compares equal to null, and the Menu's new SceneLoader takes its place in Awake.
        Engine.Reset();
        Quit = false;
        // persistentDataPath is built from productName, so this fixes the folder that gallery
        // saves go to.
        Application.productName = "Dress Up";
        // Only builders are registered; each runs again on every load, so returning to a scene
        // gives freshly built objects.
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("LevelSelect", LevelSelect);
        Engine.AddScene("Dressup", Dressup);
        Engine.AddScene("Photo", Photo);
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// A line names an active object to tap, or a slider and its new value; an empty line only lets
    /// time pass.
    /// </summary>
    public static void Tap(string line)
    {
        // The last space splits a slider line: "Music 0.5" gives the name "Music" and the value
        // 0.5. Names with spaces, such as "More Apps", still work because the whole line is tried
        // as a button first.
        int space = line.LastIndexOf(' ');
        float value = 0;
        // Find only sees objects that are active in the hierarchy, so nothing under an inactive
        // Prefabs object can be tapped.
        Button button = GameObject.Find(line)?.GetComponent<Button>();
        // InvariantCulture keeps the decimal point a dot whatever the machine's locale; a line
        // whose last word is not a number gives no slider.
        Slider slider = space < 0 || !float.TryParse(line.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
            ? null : GameObject.Find(line.Substring(0, space))?.GetComponent<Slider>();
        if (button != null)
        {
            button.onClick.Invoke();
        }
        else if (slider != null)
        {
            // The Slider clamps to 0..1 and calls onValueChanged only when the clamped value
            // differs, so "Music 7" sets 1, and repeating it does nothing.
            slider.value = value;
        }
        else if (line.Trim() != "")
        {
            // Reached only for a line that is not blank, so empty or space-only lines just let
            // time pass.
            Console.WriteLine("Nothing to tap is called \"" + line + "\".");
        }
    }

    /// <summary>
    /// One second in frames of 0.1 s.
    /// </summary>
    public static void Pass()
    {
        // Ten frames of 0.1 s add one second to Time.time. A 2 s delay started during a tap is due
        // by the end of the second call; the engine's 0.0001 s tolerance covers float rounding in
        // the sum.
        for (int i = 0; i < 10; i++)
        {
            Engine.RunFrame(0.1f);
        }
    }

    /// <summary>
    /// Each active object under its parent, with what it shows.
    /// </summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder("--- screen ---\n");
        // Only parentless roots are walked. FindObjectsOfType skips inactive objects, so the
        // Prefabs roots never print. Objects kept from earlier scenes, such as the first Managers,
        // print in every scene.
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(transform => transform.parent == null))
        {
            Describe(root, "", text);
        }
        return text.ToString();
    }

    private static void Describe(Transform transform, string indent, StringBuilder text)
    {
        text.Append(indent + transform.name);
        Image image = transform.GetComponent<Image>();
        if (image != null)
        {
            // A disabled Image shows as hidden; an enabled one with a sprite shows the sprite's
            // name in quotes; an enabled one without a sprite adds nothing.
            text.Append(!image.enabled ? "  hidden" : image.sprite != null ? "  \"" + image.sprite.name + "\"" : "");
            text.Append(image.color.Equals(Color.red) ? "  red" : "");
        }
        Slider slider = transform.GetComponent<Slider>();
        text.Append(slider != null ? "  slider " + Number(slider.value) : "");
        AudioSource audio = transform.GetComponent<AudioSource>();
        text.Append(audio != null ? "  sound \"" + audio.clip?.name + "\" at volume " + Number(audio.volume) : "");
        Vector3 position = transform.position;
        // position adds up the parents' local positions, and an offset is printed only when x or y
        // is not zero. For example, the Hair layer's second burst point, at local y 100, prints at
        // (0, 100) when its parents sit at the origin.
        text.Append(position.x != 0 || position.y != 0 ? "  at (" + Number(position.x) + ", " + Number(position.y) + ")" : "");
        text.Append('\n');
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                Describe(transform.GetChild(i), indent + "  ", text);
            }
        }
    }

    private static string Number(float value)
    {
        // "0.##" keeps at most two decimals and drops trailing zeros: 0.5 prints 0.5, 1 prints 1,
        // 0.333 prints 0.33.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    private static void Menu()
    {
        // SceneLoader's Awake keeps this whole root across loads when it becomes Instance. On a
        // later return to the menu, Instance is already set, so that new Managers object is not
        // kept and is destroyed at the next load.
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<AudioSource>().clip = new AudioClip { name = "music", length = 120 };
        AudioManager audio = managers.AddComponent<AudioManager>();
        // The SFX prefab sits under an inactive child of Managers, so it is never woken and
        // travels with the kept root.
        Set(audio, "sfxPrefab", Add("SFX", Prefabs(managers.transform)).AddComponent<SFX>());
        Set(audio, "sounds", new List<AudioManager.SoundLibraryEntry> { Sound("button", 0.2f), Sound("snapshot", 0.5f) });
        managers.AddComponent<SceneLoader>();
        managers.AddComponent<Ads>();
        managers.AddComponent<AdsInterstitial>();
        managers.AddComponent<FirebaseInit>();

        Transform canvas = new GameObject("Canvas").transform;
        // The popups are built under this inactive root and reach the screen only through the
        // panelPrefab given to each Popup button.
        Transform prefabs = Prefabs(null);
        ButtonSceneTransition play = AddImage("Play", canvas, "Play").gameObject.AddComponent<ButtonSceneTransition>();
        Taps(play, () => play.LoadScene("LevelSelect"));
        ButtonMoreApps moreApps = AddImage("More Apps", canvas, "More Apps").gameObject.AddComponent<ButtonMoreApps>();
        Taps(moreApps, moreApps.OpenMoreApps);

        MenuSettings settings = AddImage("Settings Popup", prefabs, "Settings Popup").gameObject.AddComponent<MenuSettings>();
        Set(settings, "musicSlider", Add("Music", settings.transform).AddComponent<Slider>());
        Set(settings, "soundSlider", Add("Sound", settings.transform).AddComponent<Slider>());
        Taps(AddImage("Close", settings.transform, "Close"), settings.Close);
        Popup("Settings", canvas, settings);

        MenuPrivacy privacy = AddImage("Privacy Popup", prefabs, "Privacy Popup").gameObject.AddComponent<MenuPrivacy>();
        Taps(AddImage("OK", privacy.transform, "OK"), privacy.Close);
        Popup("Privacy", canvas, privacy);

        MenuExit exit = AddImage("Exit Popup", prefabs, "Exit Popup").gameObject.AddComponent<MenuExit>();
        Taps(AddImage("Yes", exit.transform, "Yes"), exit.ExitGame);
        Taps(AddImage("No", exit.transform, "No"), exit.Close);
        Popup("Exit", canvas, exit);
    }

    private static void LevelSelect()
    {
        Transform canvas = new GameObject("Canvas").transform;
        AddImage("Arrow", canvas, "Arrow").gameObject.AddComponent<AnimationLevelArrow>();
        foreach (string mode in new[] { "A", "B" })
        {
            GameObject button = AddImage(mode, canvas, "Mode " + mode).gameObject;
            ButtonLevelSelect select = button.AddComponent<ButtonLevelSelect>();
            AdsClickTracker tracker = button.AddComponent<AdsClickTracker>();
            ButtonSceneTransition transition = button.AddComponent<ButtonSceneTransition>();
            // Listeners run in the order they were added. The mode is chosen before the click is
            // counted, and LoadSceneWithAds reads AdsClickTracker.AdCountdown after Click has run.
            Taps(button, () => select.SelectMode(mode), tracker.Click, () => transition.LoadSceneWithAds("Dressup"));
        }
    }

    private static void Dressup()
    {
        Transform canvas = new GameObject("Canvas").transform;
        Transform prefabs = Prefabs(null);
        MenuCategory category = AddImage("Item Menu", prefabs, "Item Menu").gameObject.AddComponent<MenuCategory>();
        // Builds four slots, each a Glow image with an Icon child that has no sprite until
        // something sets one.
        Set(category, "items", Enumerable.Range(1, 4).Select(number =>
        {
            GameObject slot = AddImage("Item " + number, category.transform, "Glow").gameObject;
            AddImage("Icon", slot.transform, null);
            return slot.AddComponent<MenuCategoryItem>();
        }).ToArray());

        Transform character = Add("Character", canvas).transform;
        AddImage("Body", character, "Body");
        // Matched by index to the layer ids below, as the local y of each layer's Burst Point: Top
        // 40, Pants -60, Dress -10, Hair 160.
        float[] burstHeights = { 40, -60, -10, 160 };
        CharacterGraphicItem[] layers = new[] { "Top", "Pants", "Dress", "Hair" }.Select((id, index) =>
        {
            CharacterGraphicItem layer = Lists(Add(id, character).AddComponent<CharacterGraphicItem>(), id);
            Set(layer, "categoryPrefab", category);
            Set(layer, "categoryParent", canvas);
            return Set(layer, "particleBurstPosition", Point("Burst Point", layer.transform, burstHeights[index]));
        }).ToArray();
        CharacterGraphicItem top = layers[0], pants = layers[1], dress = layers[2], hair = layers[3];
        // The exclusions are symmetric: the dress excludes top and pants, each of those excludes
        // the dress, and hair excludes nothing.
        Set(dress, "exclusiveItems", new[] { top, pants });
        Set(top, "exclusiveItems", new[] { dress });
        Set(pants, "exclusiveItems", new[] { dress });
        Set(hair, "exclusiveItems", new CharacterGraphicItem[0]);
        Set(hair, "particleBurstPosition2", Point("Burst Point 2", hair.transform, 100));
        Taps(hair, hair.CycleNextItem);

        ButtonDressup hairButton = DressupButton("Hair Button", canvas);
        Taps(hairButton, hairButton.OpenItemMenu, hair.OpenItemMenu);
        ButtonDressup dressButton = DressupButton("Dress Button", canvas);
        Taps(dressButton, dressButton.OpenItemMenu, dress.OpenItemMenu);
        ButtonDressup outfitButton = DressupButton("Outfit Button", canvas);
        Taps(outfitButton, outfitButton.OpenItemMenu, () => top.OpenItemMenuComposite(pants));

        ButtonReset reset = AddImage("Reset", canvas, "Reset").gameObject.AddComponent<ButtonReset>();
        Set(reset, "layers", layers);
        // Adds one listener per layer's ResetToDefault, with PlaySound last; every layer is then
        // given the reset button in its reset field.
        Taps(reset, layers.Select(layer => (UnityAction)layer.ResetToDefault).Append(reset.PlaySound).ToArray());
        foreach (CharacterGraphicItem layer in layers)
        {
            Set(layer, "reset", reset);
        }

        ButtonSnapshot snapshot = AddImage("Snapshot", canvas, "Snapshot").gameObject.AddComponent<ButtonSnapshot>();
        Taps(snapshot, snapshot.Screenshot);
        GameObject next = AddImage("Next", canvas, "Next").gameObject;
        AdsClickTracker tracker = next.AddComponent<AdsClickTracker>();
        ButtonSceneTransition transition = next.AddComponent<ButtonSceneTransition>();
        Taps(next, tracker.Click, () => transition.LoadSceneWithAds("Photo"));
        // next is a GameObject, so its transform stands in the Component array; GetComponent on
        // that transform reads the same object's Image.
        Set(snapshot, "objectsToHide", new Component[] { hairButton, dressButton, outfitButton, reset, snapshot, next.transform }.Select(button => button.GetComponent<Image>()).ToArray());

        SceneParticleFX particles = Add("Particles", canvas).AddComponent<SceneParticleFX>();
        // The burst prefab object is itself active but sits under inactive Prefabs. An
        // instantiated copy is made at the root, so the copy is active, woken and printed.
        Set(particles, "burstPrefab", AddImage("Burst", prefabs, "Burst").gameObject.AddComponent<ParticleSystem>());
    }

    private static void Photo()
    {
        Transform canvas = new GameObject("Canvas").transform;
        Transform character = Add("Character", canvas).transform;
        AddImage("Body", character, "Body");
        foreach (string id in new[] { "Top", "Pants", "Dress", "Hair" })
        {
            Lists(AddImage(id, character, null).gameObject.AddComponent<CharacterGraphicItemLITE>(), id);
        }
        ButtonSnapshot snapshot = AddImage("Snapshot", canvas, "Snapshot").gameObject.AddComponent<ButtonSnapshot>();
        Taps(snapshot, snapshot.Screenshot2);
        ButtonSceneTransition home = AddImage("Home", canvas, "Home").gameObject.AddComponent<ButtonSceneTransition>();
        Taps(home, () => home.LoadScene("Menu"));
        Set(snapshot, "objectsToHide", new[] { snapshot.GetComponent<Image>(), home.GetComponent<Image>() });
    }

    /// <summary>
    /// A layer's item list for a mode: Hair and Dress have 4 items, Top and Pants 2, and a default.
    /// </summary>
    public static CharacterGraphicItemListAsset Items(string mode, string id)
    {
        CharacterGraphicItemListAsset list = ScriptableObject.CreateInstance<CharacterGraphicItemListAsset>();
        // Items("B", "Top") gives items with ids "Top 1" and "Top 2", sprites "B Top 1" and "B Top
        // 2", and a default "Top 0". The ids carry no mode; the sprite names do.
        Set(list, "items", Enumerable.Range(1, id == "Hair" || id == "Dress" ? 4 : 2).Select(number => Item(mode, id, number)).ToArray());
        return Set(list, "defaultItem", Item(mode, id, 0));
    }

    private static CharacterGraphicItemAsset Item(string mode, string id, int number)
    {
        CharacterGraphicItemAsset item = ScriptableObject.CreateInstance<CharacterGraphicItemAsset>();
        Set(item, "id", id + " " + number);
        Set(item, "thumbnail", new Sprite { name = mode + " " + id + " " + number + " icon" });
        return Set(item, "sprite1", new Sprite { name = mode + " " + id + " " + number });
    }

    /// <summary>
    /// Generic so that one call fills both CharacterGraphicItem and CharacterGraphicItemLITE, which
    /// Set reaches by the same field names.
    /// </summary>
    private static T Lists<T>(T layer, string id) where T : Component
    {
        Set(layer, "id", id);
        Set(layer, "spritesA", Items("A", id));
        return Set(layer, "spritesB", Items("B", id));
    }

    private static AudioManager.SoundLibraryEntry Sound(string id, float length)
    {
        return new AudioManager.SoundLibraryEntry { id = id, clip = new AudioClip { name = id, length = length } };
    }

    /// <summary>
    /// Prefabs sit under an inactive object, so they neither wake nor show.
    /// </summary>
    private static Transform Prefabs(Transform parent)
    {
        // A null parent leaves this object a root, so it is destroyed at the next load unless its
        // root is kept.
        GameObject prefabs = Add("Prefabs", parent);
        prefabs.SetActive(false);
        return prefabs.transform;
    }

    private static void Popup(string name, Transform canvas, Component popup)
    {
        ButtonPanel button = AddImage(name, canvas, name).gameObject.AddComponent<ButtonPanel>();
        Set(button, "panelPrefab", popup.transform);
        Taps(button, button.OpenPanel);
    }

    private static ButtonDressup DressupButton(string name, Transform canvas)
    {
        ButtonDressup button = AddImage(name, canvas, name).gameObject.AddComponent<ButtonDressup>();
        return Set(button, "clickedSprite", new Sprite { name = name + " clicked" });
    }

    private static RectTransform Point(string name, Transform parent, float y)
    {
        Transform point = Add(name, parent).transform;
        point.localPosition = new Vector3(0, y, 0);
        return (RectTransform)point;
    }

    private static GameObject Add(string name, Transform parent)
    {
        GameObject added = new GameObject(name);
        if (parent != null)
        {
            added.transform.SetParent(parent, false);
        }
        return added;
    }

    private static Image AddImage(string name, Transform parent, string sprite)
    {
        Image image = Add(name, parent).AddComponent<Image>();
        image.sprite = sprite == null ? null : new Sprite { name = sprite };
        return image;
    }

    /// <summary>
    /// Wires the object's Button as the scene would: one listener per call.
    /// </summary>
    private static void Taps(UnityEngine.Object target, params UnityAction[] calls)
    {
        GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
        // An existing Button is reused, so two Taps calls on one object add to the same onClick,
        // in call order.
        Button button = gameObject.GetComponent<Button>() ?? gameObject.AddComponent<Button>();
        foreach (UnityAction call in calls)
        {
            button.onClick.AddListener(call);
        }
    }

    private static T Set<T>(T target, string field, object value)
    {
        // Reaches private serialized fields by reflection. A name that matches no field gives null
        // from GetField, so the call throws, and private fields of base classes are not found.
        // Returns the target for chaining.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }
}
