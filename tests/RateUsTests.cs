/*
 * Drives the rate-us popup through Scene as a player would, and checks the stored count, the
 * popup's state and alpha, and what the console shows was opened or played. Each test sets the
 * count before building a Scene, then taps through Scene.taps, running frames so any fade ends
 * before state is read.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, since the engine stand-in's state is static; what is opened and played is read from
// the console.
public class RateUsTests
{
    const string Key = "NumberOfLevelPlayedToShowRateUs";
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test writes to a fresh writer and reads
    /// only its own output.
    /// </summary>
    public RateUsTests() => Console.SetOut(output);

    static Scene StartWithCount(int count)
    {
        // PlayerPrefs keeps its values in memory across tests, so the count is overwritten before
        // each Scene is built.
        PlayerPrefs.SetInt(Key, count);
        Scene scene = new Scene();
        scene.Start();
        Scene.RunFrames();
        return scene;
    }

    [Fact]
    public void StartCountsAndShowsThePopupPastTheThreshold()
    {
        // At a count of 1 the popup stays hidden and the stored count becomes 2; at 2 the popup
        // shows and the count stays 2.
        Assert.Equal("popup hidden, alpha 0", StartWithCount(1).PopupState());
        Assert.Equal(2, PlayerPrefs.GetInt(Key, 0));

        Assert.Equal("popup shown, alpha 1", StartWithCount(2).PopupState());
        Assert.Equal(2, PlayerPrefs.GetInt(Key, 0));
    }

    [Fact]
    public void TapDuringFadeInDoesNothing()
    {
        PlayerPrefs.SetInt(Key, 2);
        Scene scene = new Scene();
        scene.Start();
        // Only one frame runs before the tap, unlike StartWithCount, which runs frames until no
        // coroutine remains.
        MonoBehaviour.RunFrame(0.1f);
        scene.taps["yes"]();
        Scene.RunFrames();

        Assert.DoesNotContain("OpenURL", output.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt(Key, 0));
        Assert.Equal("popup shown, alpha 1", scene.PopupState());
    }

    [Theory]
    [InlineData("yes", -48, true)]
    [InlineData("later", 0, false)]
    [InlineData("never", -13, false)]
    public void ChoiceStoresItsCountAndHidesThePopup(string choice, int count, bool opensStore)
    {
        Scene scene = StartWithCount(2);
        scene.taps[choice]();
        Scene.RunFrames();

        Assert.Equal(count, PlayerPrefs.GetInt(Key, 0));
        Assert.Equal("popup hidden, alpha 0", scene.PopupState());
        // Only the yes choice should have opened the store address.
        Assert.Equal(opensStore, output.ToString().Contains("OpenURL " + scene.rateUs.ANDROIDURL));

        // The listeners are gone once the popup is hidden.
        output.GetStringBuilder().Clear();
        scene.taps["moreapps"]();
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void MoreAppsOpensItsPage()
    {
        Scene scene = StartWithCount(2);
        scene.taps["moreapps"]();

        Assert.Contains("OpenURL " + scene.rateUs.MOREAPPSURL, output.ToString());
    }

    [Theory]
    [InlineData("facebook", "com.example.app,com.facebook.katana", "fb://page/000000000000000")]
    [InlineData("facebook", null, "https://www.facebook.com/jalrevan")]
    [InlineData("instagram", "com.instagram.android", "instagram://user?username=jalrevan")]
    [InlineData("instagram", "com.instagram.android.lite", "https://www.instagram.com/jalrevan")]
    public void SocialButtonOpensTheAppWhenInstalledElseThePage(string tap, string packages, string url)
    {
        // Sets the pretend device's installed packages, and null leaves none; names must match
        // exactly, so the lite package does not count.
        Environment.SetEnvironmentVariable("ANDROID_PACKAGES", packages);
        StartWithCount(2).taps[tap]();

        // The opened address must be the last console line.
        Assert.EndsWith("OpenURL " + url + Environment.NewLine, output.ToString());
    }

    [Theory]
    [InlineData("rate", "https://links.example/rate")]
    [InlineData("like", "https://links.example/facebook")]
    [InlineData("policy", "https://links.example/policy")]
    public void ButtonRateOpensItsAddressAndPlaysTheButtonSound(string tap, string url)
    {
        StartWithCount(0).taps[tap]();

        // EndsWith also fixes the order: the address opens before the button sound plays.
        Assert.EndsWith("OpenURL " + url + Environment.NewLine + "PlayOneShot button" + Environment.NewLine, output.ToString());
    }
}
