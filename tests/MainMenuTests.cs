/*
 * Drives the MainMenu scene with clicks at fixed points, Escape presses, frames, runs of time and
 * SendMessage calls. It then checks the drawn textures, the PlayerPrefs strings, the ad manager's
 * banner flag and counts of tagged host log lines. The menu's left column is at x 224: help at y
 * 170, settings at 271, more games at 372 and share at 473; play is at (1030, 550). The banner
 * should show on the plain menu and hide under help and the quit prompt, so each overlay test
 * checks it both ways.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 6: the main menu, through clicks, keys and messages as the player sends them.</summary>
public class MainMenuTests
{
    static readonly AdsManager Ads = AdsManager.SharedObject();

    [Fact]
    public void PlayShowsTheLoadingBarAndLoadsLevel1()
    {
        // With PluginTest.ads set before loading, a second menu load followed by one frame logs
        // the interstitial exactly once.
        PluginTest.ads = true;
        Game.Load("MainMenu");
        Assert.True(Game.Drew("title") && Game.Drew("play"));
        Assert.True(Ads.bannerShown);
        Host.Load("MainMenu");
        Host.Frame();
        Assert.Equal(1, Game.Printed("[ads] ShowAdmobInterstitial"));

        // Play draws the full progress bar on the next frame, and Level1 is up within 0.1 s.
        Host.Click(1030, 550);
        Host.Frame();
        Assert.True(Game.Drew("fullProgressBar"));
        Host.Run(0.1f);
        Assert.Equal("Level1", Host.Scene);
    }

    [Fact]
    public void HelpOpensAndAClickOrEscapeClosesIt()
    {
        Game.Load("MainMenu");
        Host.Click(224, 170);
        Host.Frame();
        Assert.True(Game.Drew("helpScreen"));
        Assert.False(Ads.bannerShown);
        // A click at (640, 100), away from the buttons, closes help.
        Host.Click(640, 100);
        Host.Frame();
        Assert.False(Game.Drew("helpScreen"));
        Assert.True(Ads.bannerShown);

        // Escape on the help screen closes help; it does not open the quit prompt.
        Host.Click(224, 170);
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.False(Game.Drew("helpScreen"));
        Assert.False(Game.Drew("quittex"));
    }

    [Fact]
    public void SettingsFlipSoundAndMusic()
    {
        Game.Load("MainMenu");
        Host.Click(224, 271);
        Assert.True(Game.Drew("soundon") && Game.Drew("musicon"));

        // Sound at (467, 440) and music at (1005, 440) are each stored as the string False or
        // True.
        Host.Click(467, 440);
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Host.Click(1005, 440);
        Host.Frame();
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal(1, Game.Printed("[audio] stop menumusic"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Game.Drew("soundoff") && Game.Drew("musicoff"));

        Host.Click(1005, 440);
        Host.Frame();
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        // The count is 2 because the menu music already played once at load.
        Assert.Equal(2, Game.Printed("[audio] play menumusic"));
        Assert.Equal(1f, AudioListener.volume);

        // The back button at (627, 532) closes settings.
        Host.Click(627, 532);
        Host.Frame();
        Assert.False(Game.Drew("settingbg"));
        Assert.True(Game.Drew("play"));
    }

    [Fact]
    public void MoreGamesOpensTheDeveloperPageAndShareSharesTheLink()
    {
        Game.Load("MainMenu");
        Host.Click(224, 372);
        Host.Click(224, 473);
        Assert.Contains(Host.Log, l => l.StartsWith("[url] https://play.google.com/store/apps/developer?id="));
        Assert.Contains(Host.Log, l => l.StartsWith("[share] ") && l.Contains("https://play.google.com/store/apps/details?id="));
    }

    [Fact]
    public void EscapeTogglesTheQuitPromptAndYesQuits()
    {
        Game.Load("MainMenu");
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(Game.Drew("quittex"));
        Assert.False(Ads.bannerShown);
        Assert.False(Game.Drew("play"));
        Host.Key(KeyCode.Escape);
        // The second Escape closes the prompt with no frame run.
        Assert.False(Game.Drew("quittex"));
        Assert.True(Ads.bannerShown);

        Host.Key(KeyCode.Escape);
        // (710, 446) answers no and nothing quits; (269, 448) answers yes and logs [quit] once.
        Host.Click(710, 446);
        Host.Frame();
        Assert.False(Game.Drew("quittex"));
        Assert.False(Host.QuitAsked);

        Host.Key(KeyCode.Escape);
        Host.Click(269, 448);
        Assert.True(Host.QuitAsked);
        Assert.Equal(1, Game.Printed("[quit]"));
    }

    [Fact]
    public void AdsAreSetUpAndTheVideoIsCachedTwoSecondsAfterStart()
    {
        Game.Load("MainMenu");
        Assert.Equal("YOUR_UNITY_ADS_ID", Ads.UnityAdsId);
        Assert.Equal("YOUR_ADMOB_BANNER_ID", Ads.admobBannerID);
        Assert.Equal(2, Game.Printed("[ads] Initialize"));
        // The video is cached between 1.9 and 2.1 s after start.
        Host.Run(1.9f);
        Assert.Equal(0, Game.Printed("[ads] loadModuleToCache video"));
        Host.Run(0.2f);
        Assert.Equal(1, Game.Printed("[ads] loadModuleToCache video"));

        Game.Find("Ads").SendMessage("videoAd");
        Game.Find("Ads").SendMessage("callUnityAds");
        Assert.Equal(1, Game.Printed("[ads] ShowLeadboltVideoAd"));
        Assert.Equal(1, Game.Printed("[ads] ShowUnityADS"));
    }
}
