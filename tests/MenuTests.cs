/*
 * Checks the menu and the managers that start with the game: saved volumes, ads and Firebase
 * startup, the settings, privacy and exit popups, scene loading and the interstitial countdown.
 * Relaunch restarts the game but keeps PlayerPrefs, which is how saved settings are checked.
 * Console output is captured in output, so ad and link actions are checked by the text they print.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartWakesTheManagersWithSavedVolumesAdsAndFirebase()
    {
        // With no saved prefs, both volumes start at 1.
        Assert.Equal(1, AudioManager.Instance.MusicVolume);
        Assert.Equal(1, PlayerPrefs.GetFloat("sound"));
        Assert.Contains("Mobile Ads initialized", output.ToString());
        // Firebase starts in the background, so the test waits up to five seconds for the app.
        Assert.True(SpinWait.SpinUntil(() => FirebaseInit.App != null, 5000));
        // A slider is tapped as its name and a value.
        Tap("Settings", "Music 0.4", "Sound 0.3");
        Relaunch();
        Assert.Equal(0.4f, GameObject.Find("Managers").GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, AudioManager.Instance.SoundVolume);
    }

    [Fact]
    public void SettingsSlidersShowAndChangeTheClampedVolumesAndClose()
    {
        Tap("Settings");
        Assert.Equal(1, GameObject.Find("Music").GetComponent<Slider>().value);
        Tap("Music 0.4", "Sound 0.3");
        Assert.Equal(0.4f, GameObject.Find("Managers").GetComponent<AudioSource>().volume);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("sound"));
        Tap("Close");
        Assert.Null(GameObject.Find("Settings Popup(Clone)"));
        // The setters clamp to the range 0 to 1, so 2 reads back as 1 and -1 as 0.
        AudioManager.Instance.MusicVolume = 2;
        AudioManager.Instance.SoundVolume = -1;
        Assert.Equal(1, AudioManager.Instance.MusicVolume);
        Assert.Equal(0, AudioManager.Instance.SoundVolume);
    }

    [Fact]
    public void PrivacyOkAndExitNoCloseTheirPopupAndExitYesQuits()
    {
        Tap("Privacy", "OK", "Exit", "No");
        Assert.Null(GameObject.Find("Privacy Popup(Clone)"));
        Assert.Null(GameObject.Find("Exit Popup(Clone)"));
        Assert.False(Game.Quit);
        Tap("Exit", "Yes");
        Assert.True(Game.Quit);
    }

    [Fact]
    public void MoreAppsOpensTheStorePage()
    {
        Tap("More Apps");
        Assert.Contains("Opening https://play.google.com/store/apps/developer?id=IxneVan+Studio", output.ToString());
    }

    [Fact]
    public void ASceneLoadsOnTheNextFrameAndASecondRequestMeanwhileIsRefusedSilently()
    {
        // Two taps with no frame between them: only one click sound plays, and any further request
        // before the next frame returns false.
        Game.Tap("Play");
        Game.Tap("Play");
        Assert.Equal(1, Count<SFX>());
        Assert.False(SceneLoader.Instance.LoadScene("Photo"));
        // One frame later the level scene with its arrow is there, and loading is accepted again.
        Engine.RunFrame(0.1f);
        Assert.NotNull(GameObject.Find("Arrow"));
        Assert.True(SceneLoader.Instance.LoadScene("Menu"));
    }

    [Fact]
    public void AnInterstitialShowsWhenTheCountdownReachesZeroAndItStartsAgainAtFive()
    {
        Tap("Play", "A");
        Assert.Equal(5, AdsClickTracker.AdCountdown);
        Assert.NotNull(GameObject.Find("Hair Button"));
        Tap("Next", "Home", "Play");
        AdsClickTracker tracker = GameObject.Find("B").GetComponent<AdsClickTracker>();
        tracker.Click();
        tracker.Click();
        tracker.Click();
        // At this point exactly one ad has been shown, and tapping B shows the second while still
        // opening the mode scene.
        Assert.Single(Regex.Matches(output.ToString(), "Showing ad"));
        Tap("B");
        Assert.Equal(2, Regex.Matches(output.ToString(), "Showing ad").Count);
        Assert.NotNull(GameObject.Find("Hair Button"));
    }

    [Fact]
    public void TheCountdownStopsAtZeroAndStartsAgainOnlyWhenAnAdIsShown()
    {
        Tap("Play");
        AdsClickTracker tracker = GameObject.Find("A").GetComponent<AdsClickTracker>();
        tracker.Click();
        tracker.Click();
        // Further clicks leave the countdown at 0 instead of taking it below.
        Assert.Equal(0, AdsClickTracker.AdCountdown);
        AdsInterstitial.Instance.Display(delegate { });
        // Display at zero shows an ad and restarts the countdown at 5, so this click takes it to
        // 4.
        tracker.Click();
        bool closed = false;
        // With the countdown above zero, Display still calls its callback and leaves the count at
        // 4.
        AdsInterstitial.Instance.Display(delegate { closed = true; });
        Assert.True(closed);
        Assert.Equal(4, AdsClickTracker.AdCountdown);
    }

    [Fact]
    public void SoundEffectsTakeTheSoundVolumeAtTheirStartAndGoWhenDone()
    {
        Tap("Settings", "Sound 0.3");
        // An effect that is already playing keeps the volume it started with.
        Assert.Equal(1, GameObject.Find("SFX(Clone)").GetComponent<AudioSource>().volume);
        Tap("Close");
        // The Close effect started after the change, so it plays at 0.3 and is the only effect
        // left.
        Assert.Equal(0.3f, Object.FindObjectsOfType<SFX>().Single().GetComponent<AudioSource>().volume);
        Tap("", "");
        // Two seconds later every effect has finished and been removed.
        Assert.Equal(0, Count<SFX>());
    }
}
