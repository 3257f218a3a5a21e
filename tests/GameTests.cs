/*
 * Tests the Game scene's house market and the systems around it. GameManagers steps through houses
 * with OnSelectHouse, buys them with OnBuyHouse, and switches between the house view and life
 * mode. It also handles pause and language, while Tutorial runs its pages, a countdown and a
 * periodic income. Money, owned houses, house counts and language are PlayerPrefs keys, so tests
 * set or read them directly. Relaunching on the same prefs file shows that these values persist.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Scene
{
    static GameManagers Manager => Get<GameManagers>("GameManagers");
    static Tutorial Tutor => Get<Tutorial>("Tutorial");

    [Fact]
    public void BrowsingShowsEachHouse()
    {
        LaunchGame();
        Do("press GameManagers.OnSelectHouse 1");
        // From the lot, one step forward reaches index 1, the ad house, with a cost of 100000 and
        // the orange cost tag.
        Assert.Equal((1, "Ad house", "100000"), (Manager.Sel, TextOf("TextNameHouse"), TextOf("TextCostHouse")));
        Assert.True(Active("ObjectCostOrange") && !Active("ObjectCostBlue"));
        Assert.Equal(Play.Find("CamPos1").transform.position, Play.Find("Camera1").transform.position);
        Assert.Equal(Get<Image>("ImageVib1").rectTransform.anchoredPosition, Get<Image>("VibImage").rectTransform.anchoredPosition);
        Do("press GameManagers.OnSelectHouse 0", "press GameManagers.OnSelectHouse 0");
        // Stepping back from 1 reaches 0, and a further step back stays at 0, where the lot shows
        // its 20000 price and the blue tag.
        Assert.Equal((0, "20000"), (Manager.Sel, TextOf("TextMoneyEmptyHouse")));
        Assert.True(Active("ObjectCostBlue") && !Active("ObjectCostOrange"));
        PlayerPrefs.SetInt("Lang", 0);
        Do("press GameManagers.OnSelectHouse 1", "press GameManagers.OnSelectHouse 1", "press GameManagers.OnBuyHouse",
            "press GameManagers.OnSelectHouse 1", "press GameManagers.OnSelectHouse 1");
        // Two steps reach index 2, which is bought. Two more steps stop at 3 rather than 4, so 3
        // is the last index. Lang 0 shows the villa's name in Russian.
        Assert.Equal((3, "Вилла"), (Manager.Sel, TextOf("TextNameHouse")));
        Do("press GameManagers.OnSelectHouse 0");
        // Index 2 is owned now, so the buy button is hidden.
        Assert.False(Active("ButtonBuy"));
        Do("press GameManagers.OnSelectHouse 0", "press GameManagers.SelectHouse");
        Assert.Equal(("Дом у озера", "150000"), (TextOf("TextNameHouse"), TextOf("TextCostHouse")));
    }

    [Fact]
    public void BuyingTakesTheCostAndCountsTheHouse()
    {
        LaunchGame();
        Do("press GameManagers.OnBuyHouse");
        // The lot costs 20000: 200000 - 20000 = 180000. It is flagged as owned but not counted in
        // countHouse.
        Assert.Equal((180000, 1, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("Участок"), PlayerPrefs.GetInt("countHouse")));
        Do("press GameManagers.SelectHouse", "press GameManagers.OnSelectHouse 1", "press GameManagers.OnSelectHouse 1", "press GameManagers.OnBuyHouse");
        // The lake house costs 150000: 180000 - 150000 = 30000. It raises both the saved count and
        // the tutorial's count to 1.
        Assert.Equal((30000, 1, 1), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("Дом у озера"), Tutor.countHouse));
        Assert.Equal("30000", TextOf("TextMoney2"));
        Do("press GameManagers.OnSelectHouse 1", "press GameManagers.OnBuyHouse");
        // The villa costs more than the 30000 left, so Money stays the same and the villa is not
        // flagged.
        Assert.Equal((30000, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("Вилла")));
    }

    [Fact]
    public void AdHouseIsGivenForAnAd()
    {
        LaunchGame();
        Do("press GameManagers.OnSelectHouse 1", "wait 0.02");
        Assert.True(Active("ReklamaHouse"));
        Do("press GameManagers.OnBuyReklamaHouse", "wait 0.02");
        // An ad-given house is owned and counted, while Money stays at the starting 200000.
        Assert.Equal((1, 1, 200000), (PlayerPrefs.GetInt("Дом за рекламу"), PlayerPrefs.GetInt("countHouse"), PlayerPrefs.GetInt("Money")));
        Assert.False(Active("ReklamaHouse"));
    }

    [Fact]
    public void LifeModePutsThePlayerAtTheHouse()
    {
        LaunchGame();
        Do("press GameManagers.SelectHouse", "press GameManagers.OnSelectHouse 1", "press GameManagers.OnSelectHouse 1",
            "press GameManagers.OnBuyHouse", "press GameManagers.OnBackLife 1");
        // In life mode the player stands at the lake house's spot, House2 is shown, and the house
        // view objects are hidden.
        Assert.Equal(new Vector3(80, 0, -15), Play.Find("Player").transform.position);
        Assert.False(Active("Camera1") || Active("ObjectByHouse") || Active("House1") || !Active("PlayerCanvas"));
        Assert.True(Active("House2"));
        Do("press GameManagers.OnBackLife 0");
        // OnBackLife 0 restores every object that life mode hid.
        Assert.True(Active("Camera1") && Active("ObjectByHouse") && Active("House1") && !Active("PlayerCanvas"));
    }

    [Fact]
    public void PauseMenuOpensClosesAndQuitsToTheMenu()
    {
        LaunchGame();
        Do("press GameManagers.OnPauseMenu 0");
        Assert.True(Active("MenuPause"));
        Do("press GameManagers.OnPauseMenu 1");
        Assert.False(Active("MenuPause"));
        // Output captures the console, where pause option 2 prints its notice.
        Assert.Contains("Video shown", Output("press GameManagers.OnPauseMenu 2"));
        var oldMusic = Play.Find("MusicFone");
        Do("press GameManagers.OnPauseMenu 3");
        Assert.NotNull(Play.Find("Menu"));
        // After quitting to the menu exactly one MusicFone is alive, and the game scene's own copy
        // has been destroyed.
        Assert.Single(Engine.Live, g => g.name == "MusicFone");
        Assert.False(oldMusic);
        Do("press Menu.OnLoadGame", "wait 0.2");
        Assert.NotNull(Play.Find("GameManagers"));
    }

    [Fact]
    public void LanguageFlipsTheHouseNameAndLabels()
    {
        LaunchGame();
        Do("press GameManagers.OnLanguage", "wait 0.02");
        // Each press switches Lang between 1 and 0, and after a frame the house name and the
        // labels follow.
        Assert.Equal((0, "Участок", "Пауза"), (PlayerPrefs.GetInt("Lang"), TextOf("TextNameHouse"), TextOf("LabelPause")));
        Do("press GameManagers.OnLanguage", "wait 0.02");
        Assert.Equal(("Empty lot", "Pause"), (TextOf("TextNameHouse"), TextOf("LabelPause")));
    }

    [Fact]
    public void BalanceTurnsRedUnder400()
    {
        LaunchGame();
        PlayerPrefs.SetInt("Money", 399);
        Do("wait 0.02");
        // Money below 400 turns both balance texts red. The wait shows that the color is rechecked
        // by the running scene, not by a button press.
        Assert.Equal(Color.red, Get<Text>("TextMoney").color);
        Assert.Equal(Color.red, Get<Text>("TextMoney2").color);
        PlayerPrefs.SetInt("Money", 400);
        Do("wait 0.02");
        Assert.Equal(Color.white, Get<Text>("TextMoney").color);
    }

    [Fact]
    public void SettingsInGameSeedAndSave()
    {
        Launch("Game");
        // Starting the Game scene without the menu seeds 35000 of Money, the First flag, quality
        // level 3 and a look sensitivity of 2.
        Assert.Equal((35000, 1, 3), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("First"), QualitySettings.GetQualityLevel()));
        Assert.Equal(2, Get<FP_CameraLook>("PlayerCamera").LookSensitivity);
        Do("press SettingGame.OnSettings 0", "slide sliderSensytiv 3.5", "slide sliderGraph 1", "press SettingGame.OnChangeGraph sliderGraph");
        Assert.True(Active("Settings"));
        Do("press SettingGame.OnSettings 2");
        // Option 2 keeps the saved values, so the slider moves made earlier are not yet written.
        Assert.Equal((2f, 3), (PlayerPrefs.GetFloat("LookSensitivity"), PlayerPrefs.GetInt("Graph")));
        Do("press SettingGame.OnSettings 1", "press SettingGame.OnSetSound", "press SettingGame.OnSetMusic");
        Assert.False(Active("Settings") || Active("GreenSound") || Active("GreenMusic"));
        // Option 1 closes the panel and writes the slider values. The two toggles then switch
        // Sound and Music off.
        Assert.Equal((3.5f, 0, 0, 0), (PlayerPrefs.GetFloat("LookSensitivity"), PlayerPrefs.GetInt("Graph"), PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
        Assert.Equal(3.5f, Get<FP_CameraLook>("PlayerCamera").LookSensitivity);
    }

    [Fact]
    public void TutorialPagesAndIncome()
    {
        LaunchGame();
        Assert.True(Active("Tutors") && Active("TutorPage0"));
        Do("press Tutorial.NextTutorial");
        Assert.True(Active("TutorPage1"));
        Do("press Tutorial.NextTutorial", "wait 1");
        Assert.False(Active("Tutors"));
        // Once the tutorial pages close, the countdown starts, and after a second the time text
        // begins with "59:5".
        Assert.StartsWith("59:5", TextOf("TextTime"));
        Do("press GameManagers.SelectHouse", "press GameManagers.OnSelectHouse 1", "press GameManagers.OnSelectHouse 1", "press GameManagers.OnBuyHouse", "wait 0.02");
        // Buying the first real house, here the lake house, opens tutorial page 3.
        Assert.True(Active("Tutors") && Active("TutorPage3"));
        Do("press Tutorial.NextTutorial");
        Assert.Equal("SIGN", TextOf("buttonText"));
        Do("press Tutorial.NextTutorial");
        Assert.True(Active("ObjectStrelka") && Active("ObjectStrelka1") && !Active("Tutors"));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutor"));
        Do("press Tutorial.OnOpenDohodi", "press Tutorial.NAHUITAKLIFE");
        // Opening the income panel and the next press hide both arrows.
        Assert.True(Active("ObjecDohodi") && !Active("ObjectStrelka") && !Active("ObjectStrelka1"));
        Tutor.Minutes = 1;
        Tutor.Sekonds = 1.01f;
        Do("wait 0.1");
        // With the clock at 1 minute 1.01 seconds, 0.1 s of play brings the payout: 50000 left
        // after the lake house plus 14000 of income. Minutes then restarts at 29.
        Assert.Equal((50000 + 14000, 29f), (PlayerPrefs.GetInt("Money"), Tutor.Minutes));
        Assert.Equal(("14000", "x1", "x1"), (TextOf("Dohod"), TextOf("TextCountHouse"), TextOf("TextCountHouses2")));
    }

    [Fact]
    public void TutorialAdCutsTheWaitForItselfOnly()
    {
        LaunchGame();
        Do("press GameManagers.OnSelectHouse 1", "press GameManagers.OnBuyReklamaHouse", "press Tutorial.Reklama");
        // The tutorial ad sets Minutes to 2, and countHouse stays at the 1 from the ad house.
        Assert.Equal((2f, 1), (Tutor.Minutes, PlayerPrefs.GetInt("countHouse")));
    }

    [Fact]
    public void RentUnlocksTheLot()
    {
        LaunchGame();
        var rent = Get<Orenda>("Plot");
        // Raising all five counters to 5 makes the rent offer appear.
        rent.floorsA = rent.wallsA = rent.type1A = rent.type2A = rent.type3A = 5;
        Do("wait 0.02");
        Assert.True(Active("Oreanda"));
        Do("quit");
        LaunchGame();
        // The counters and the offer survive a relaunch.
        Assert.Equal(5, Get<Orenda>("Plot").type3A);
        Assert.True(Active("Oreanda"));
        Do("press Orenda.Click");
        Assert.False(Manager.House[0].EmptyHouse);
        Assert.False(Play.Find("buttonInfo").activeInHierarchy || Active("Oreanda"));
        Assert.Equal(1, PlayerPrefs.GetInt("countHouse"));
        LaunchGame();
        // Clicking the offer turns the lot into a counted, non-empty house, which stays that way
        // after a relaunch.
        Assert.False(Manager.House[0].EmptyHouse);
    }

    [Fact]
    public void WalkerTurnsRoundAtTheLastPoint()
    {
        LaunchGame();
        var walk = Get<PeoplesWalk>("Walker");
        var walker = Play.Find("Walker").transform;
        Do("wait 1");
        Assert.True(Vector3.Distance(walker.position, Play.Find("WayPoint0").transform.position) > 1);
        // Frames run until WayPoint2 becomes the current target, with a cap of 1000 frames so that
        // a stuck walker cannot hang the test.
        for (int frames = 0; walk.wayPoints[0].name != "WayPoint2" && frames < 1000; frames++) Engine.Frame();
        Assert.True(Vector3.Distance(walker.position, Play.Find("WayPoint2").transform.position) < 1);
        walk.waypoint = 2;
        walker.position = walk.wayPoints[2].transform.position;
        Engine.Frame();
        // Standing at index 2, the last point, one frame sends the walker back to WayPoint0.
        Assert.True(Vector3.Distance(walker.position, Play.Find("WayPoint0").transform.position) < 0.01f);
    }

    [Fact]
    public void ClockShowsTheLocalTime()
    {
        LaunchGame();
        Assert.True((DateTime.Now - DateTime.Parse(TextOf("Clock"))).Duration() < TimeSpan.FromSeconds(5));
    }

    [Fact]
    public void HouseLifeIsTransparent()
    {
        LaunchGame();
        Assert.Equal(0, Get<MeshRenderer>("House3").materials[0].color.a);
    }
}
