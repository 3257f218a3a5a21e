/*
 * Tests the Menu scene: first-launch seeding of PlayerPrefs, the settings panel, the sound, music
 * and language toggles, the reward ad, loading into the Game scene and quitting. Launch reopens
 * the menu on the same prefs file. That is how these tests show that values written once are kept
 * and not seeded again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void FirstLaunchSeedsTheSettingsOnce()
    {
        Launch();
        Assert.Equal("200000", TextOf("TextMoney"));
        // A first launch writes defaults: language 1, sound and music on, Graph 3, and the
        // matching quality level.
        Assert.Equal((1, 1, 1, 3), (PlayerPrefs.GetInt("Lang"), PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Graph")));
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(2, Get<Slider>("sliderGraph").value);
        Assert.Equal(2, PlayerPrefs.GetFloat("LookSensitivity"));
        PlayerPrefs.SetInt("Money", 5);
        Launch();
        // The second launch keeps Money at 5 and does not seed it again.
        Assert.Equal("5", TextOf("TextMoney"));
    }

    [Fact]
    public void SettingsSaveTheQualityForTheNextLaunch()
    {
        Launch();
        Do("press Menu.OnSettings 0");
        Assert.True(Active("Settings"));
        // Active serves as the predicate, so none of these four objects may be active while the
        // settings panel is open.
        Assert.DoesNotContain(new[] { "OB1", "OB2", "OB3", "OB5" }, Active);
        Do("slide sliderGraph 3", "press Menu.OnChangeGraph sliderGraph", "slide sliderSensytiv 4");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Do("press Menu.OnSettings 1");
        Assert.False(Active("Settings"));
        // Closing the panel writes Graph 5, the quality set from slider 3, and sensitivity 4.
        Assert.Equal((5, 4f), (PlayerPrefs.GetInt("Graph"), PlayerPrefs.GetFloat("LookSensitivity")));
        Launch();
        // The next launch puts the slider back at 3 from the saved Graph.
        Assert.Equal(3, Get<Slider>("sliderGraph").value);
    }

    [Fact]
    public void SoundAndMusicFlip()
    {
        Launch();
        Do("press Menu.OnSetSound", "press Menu.OnSetMusic", "wait 0.02");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
        Assert.False(Active("GreenSound") || Active("GreenMusic"));
        // Music off sets MusicFone's volume to 0, and switching it back on restores 0.5.
        Assert.Equal(0, Get<AudioSource>("MusicFone").volume);
        Do("press Menu.OnSetSound", "press Menu.OnSetMusic", "wait 0.02");
        Assert.True(Active("GreenSound") && Active("GreenMusic"));
        Assert.Equal(0.5f, Get<AudioSource>("MusicFone").volume);
    }

    [Fact]
    public void LanguageFlipsTheLabels()
    {
        Launch();
        Do("press Menu.OnLanguage", "wait 0.02");
        Assert.Equal(0, PlayerPrefs.GetInt("Lang"));
        Assert.Equal("Играть", TextOf("LabelPlay"));
        Do("press Menu.OnLanguage", "wait 0.02");
        Assert.Equal("Play", TextOf("LabelPlay"));
    }

    [Fact]
    public void RewardAddsToTheBalance()
    {
        Launch();
        Do("press Menu.OnShowReward");
        // The reward adds 1500: 200000 + 1500 = 201500.
        Assert.Equal(201500, PlayerPrefs.GetInt("Money"));
        Assert.Equal("201500", TextOf("TextMoney"));
    }

    [Fact]
    public void PlayLoadsTheGameWithTheMenuMusic()
    {
        Launch();
        var music = Play.Find("MusicFone");
        Do("press Menu.OnLoadGame");
        Assert.True(Active("ObjectLoading"));
        var shown = new System.Collections.Generic.List<string>();
        float width = 0;
        // One frame is stepped per pass while the Menu still exists, recording each progress text
        // shown.
        while (Play.Find("Menu") != null)
        {
            shown.Add(TextOf("TextProcentLoad"));
            width = Get<Image>("ImageMaskLoad").rectTransform.sizeDelta.x;
            Engine.Frame();
        }
        Assert.Equal("100%", shown.Last());
        // At the end the loading mask is 1193 wide, and "33%" was shown on the way.
        Assert.Equal(1193, width, 1);
        Assert.Contains("33%", shown);
        Assert.NotNull(Play.Find("GameManagers"));
        // The menu's music object itself carries over into the Game scene and keeps playing.
        Assert.Same(music, Play.Find("MusicFone"));
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void CloseEndsTheGame()
    {
        Launch();
        Do("press Menu.OnCloseGame");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void LinkGoesToTheSystem()
    {
        Launch();
        // Output captures the console line that the link button writes for the given address.
        Assert.Contains("OpenURL https://example.org/game", Output("press OpenURLBut.OnOpenURL https://example.org/game"));
    }
}
