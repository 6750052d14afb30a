/*
 * Drives the dress-up scene with taps and checks what the character wears, what is saved in
 * PlayerPrefs, where particle bursts appear and what reaches the album. Each test starts from a
 * fresh launch in GameTest. Tap passes one second after each tap, while Game.Tap and
 * Engine.RunFrame are used where the state right after a tap, or part of a frame, has to be seen.
 * Sprite names join mode, slot and number, such as "B Hair 3", and the prefs key joins mode and
 * slot, such as "BHair".
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DressupTests : GameTest
{
    [Fact]
    public void ModeBUsesTheBListsWithThePantsUnderTheTopAndAnyOtherNameThrows()
    {
        Tap("Play");
        // Only the mode names are accepted, so a lower-case "a" must throw.
        Assert.Throws<Exception>(() => GameObject.Find("A").GetComponent<ButtonLevelSelect>().SelectMode("a"));
        Tap("B");
        Assert.Equal(GameModeData.BinaryOption.B, GameModeData.Level);
        Assert.Equal("B Hair 0", Sprite("Hair"));
        // Child index 1 under Character places the pants before the later siblings, so the top
        // draws over them.
        Assert.Same(GameObject.Find("Pants").transform, GameObject.Find("Character").transform.GetChild(1));
    }

    [Fact]
    public void TheLevelArrowMovesRightByItsDistanceAndBack()
    {
        Tap("Play");
        Transform arrow = GameObject.Find("Arrow").transform;
        // A tenth of a second carries the arrow its full distance of 10, and each later
        // second-long Pass sends it the other way.
        Engine.RunFrame(0.1f);
        Assert.Equal(10, arrow.localPosition.x, 3);
        Game.Pass();
        Assert.Equal(0, arrow.localPosition.x, 3);
        Game.Pass();
        Assert.Equal(10, arrow.localPosition.x, 3);
    }

    [Fact]
    public void AMenuItemIsWornSavedAndGlowsWithABurstAndTakenOffWhenTappedAgain()
    {
        Tap("Play", "B", "Hair Button");
        // Item 3 shows Hair 3 but saves 2, because the saved value is the position in the list:
        // Items[1] is Hair 2 below, so Hair 3 is Items[2].
        Assert.Equal("B Hair 3 icon", Icon("Item 3"));
        Tap("Item 3");
        Assert.Equal("B Hair 3", Sprite("Hair"));
        Assert.Equal(2, PlayerPrefs.GetInt("BHair"));
        Assert.True(Image("Item 3").enabled);
        // Burst reads the height of the newest particle system, so 100 is where a menu item's glow
        // burst is placed.
        Assert.Equal(100, Burst());
        // No second passes after this tap, so the burst from the first tap is still the only
        // particle system when it is counted.
        Game.Tap("Item 3");
        Assert.Equal("B Hair 0", Sprite("Hair"));
        Assert.Equal(-1, PlayerPrefs.GetInt("BHair"));
        Assert.False(Image("Item 3").enabled);
        Assert.Equal(1, Count<ParticleSystem>());
        // Empty taps only let time pass, and two seconds are enough for that burst to be removed.
        Tap("", "");
        Assert.Equal(0, Count<ParticleSystem>());
    }

    [Fact]
    public void ADressTakesOffTopAndPantsAndTheyTakeOffTheDress()
    {
        Tap("Play", "A", "Outfit Button", "Item 1", "Item 3", "Dress Button", "Item 1");
        // The dress burst sits at -10, and wearing the dress resets top and pants to their
        // defaults, saving -1.
        Assert.Equal(-10, Burst());
        Assert.Equal("A Top 0", Sprite("Top"));
        Assert.Equal("A Pants 0", Sprite("Pants"));
        Assert.Equal(-1, PlayerPrefs.GetInt("ATop"));
        // Outfit Item 2 is Top 2, and wearing it takes the dress off again.
        Tap("Outfit Button", "Item 2");
        Assert.Equal("A Dress 0", Sprite("Dress"));
        Tap("Hair Button", "Item 2");
        // Hair bursts appear at 160, and changing hair leaves the top on.
        Assert.Equal(160, Burst());
        Assert.Equal("A Top 2", Sprite("Top"));
    }

    [Fact]
    public void TheOutfitMenuHoldsTopAndPantsEachSavingItsOwnIndex()
    {
        Tap("Play", "A", "Outfit Button");
        // Tops come first in the outfit menu, then pants, so Item 3 is Pants 1 and Item 4 is Pants
        // 2.
        Assert.Equal("A Top 2 icon", Icon("Item 2"));
        Assert.Equal("A Pants 1 icon", Icon("Item 3"));
        Tap("Item 4", "Item 1");
        Assert.Equal("A Pants 2", Sprite("Pants"));
        Assert.Equal(1, PlayerPrefs.GetInt("APants"));
        Assert.Equal("A Top 1", Sprite("Top"));
        Assert.Equal(0, PlayerPrefs.GetInt("ATop"));
        // Top and pants are separate slots, so both items stay highlighted.
        Assert.True(Image("Item 4").enabled && Image("Item 1").enabled);
    }

    [Fact]
    public void TappingTheHairCyclesItsItemsAndBackToDefault()
    {
        // Tapping the hair on the character, not a menu item, steps to the next hair.
        Tap("Play", "A", "Hair");
        Assert.Equal(160, Burst());
        // Four taps from the default reach Hair 4, and the empty tap adds a second so the bursts
        // are gone before the count below.
        Tap("Hair", "Hair", "Hair", "");
        Assert.Equal("A Hair 4", Sprite("Hair"));
        Game.Tap("Hair");
        Assert.Equal("A Hair 0", Sprite("Hair"));
        Assert.Equal(-1, PlayerPrefs.GetInt("AHair"));
        // Going back to the default makes no burst, even before any time passes.
        Assert.Equal(0, Count<ParticleSystem>());
    }

    [Fact]
    public void ResetPutsEveryLayerBackAndHidesWhileNothingIsWorn()
    {
        Tap("Play", "A");
        // The Reset button is hidden while nothing is worn.
        Assert.Null(GameObject.Find("Reset"));
        Tap("Hair Button", "Item 2", "Dress Button", "Item 1", "Reset");
        Assert.Equal("A Hair 0", Sprite("Hair"));
        Assert.Equal("A Dress 0", Sprite("Dress"));
        Assert.Equal(-1, PlayerPrefs.GetInt("ADress"));
        Assert.False(Image("Item 1").enabled);
        Assert.Null(GameObject.Find("Reset"));
    }

    [Fact]
    public void ThePhotoShowsTheSavedOutfitOfTheChosenMode()
    {
        // Next opens the photo, which shows the outfit saved for mode B.
        Tap("Play", "B", "Hair Button", "Item 3", "Next");
        Assert.Equal("B Hair 3", Sprite("Hair"));
        Assert.Equal("B Dress 0", Sprite("Dress"));
        // Mode A keeps its own keys, so its photo still shows the default hair.
        Tap("Home", "Play", "A", "Next");
        Assert.Equal("A Hair 0", Sprite("Hair"));
    }

    [Fact]
    public void ASnapshotHidesTheButtonsWhileItIsTakenAndSavesItInTheAlbum()
    {
        // The folder is deleted first, so the single-file check counts only this test's snapshot.
        string album = EmptyAlbum("Dress Up");
        Tap("Play", "A");
        // No time passes, so the buttons are seen hidden while the capture runs, and the Pass
        // after it brings them back.
        Game.Tap("Snapshot");
        Assert.False(Image("Next").enabled);
        Game.Pass();
        Assert.True(Image("Next").enabled);
        Assert.Single(Directory.GetFiles(album));
        Assert.Equal("snapshot", UnityEngine.Object.FindObjectsOfType<SFX>().Last().GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void ThePhotoSnapshotAsksForPermissionAndTurnsRedWhenRefused()
    {
        // The photo scene saves under a Pictures subfolder of the album.
        string album = EmptyAlbum("Pictures", "Dress Up");
        Tap("Play", "A", "Next", "Snapshot");
        // The first snapshot asks for permission, which every test resets to ShouldAsk, and the
        // answer here is granted.
        Assert.Equal(NativeGallery.Permission.Granted, NativeGallery.permission);
        Assert.Single(Directory.GetFiles(album));
        // Once permission is refused, a snapshot writes no file and tints its button red.
        NativeGallery.permission = NativeGallery.Permission.Denied;
        Tap("Snapshot");
        Assert.Equal(Color.red, Image("Snapshot").color);
        Assert.Single(Directory.GetFiles(album));
        // The dress-up scene's Snapshot button shows the same red after a return to the menu.
        Tap("Home", "Play", "A");
        Assert.Equal(Color.red, Image("Snapshot").color);
    }

    [Fact]
    public void TheItemListFindsItemsByIdAndPicksAnyAtRandom()
    {
        CharacterGraphicItemListAsset list = Game.Items("A", "Hair");
        Assert.Same(list.DefaultItem, list.FindItem("Hair 0"));
        Assert.Same(list.Items[1], list.FindItem("Hair 2"));
        // Both the default id and an unknown id resolve to DefaultItem.
        Assert.Same(list.DefaultItem, list.FindItem("Hat 9"));
        // 200 draws must give exactly as many distinct results as there are items, so every item
        // turns up.
        Assert.Equal(list.Items.Length, Enumerable.Range(0, 200).Select(i => list.GetRandomItem()).Distinct().Count());
    }
}
