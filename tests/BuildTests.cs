/*
 * Drives building end to end through Scene's text commands. Each test first owns the empty lot and
 * enters life mode with OnThePlot, then opens the build menus and calls Preview to put a piece in
 * front of the player. It then places, rotates or removes that piece and asserts on money, the
 * PlayerPrefs save keys, outline colors and the Orenda counters. The last two tests relaunch on
 * the same prefs file to show that placed and removed pieces persist.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildTests : Scene
{
    /// <summary>
    /// The floorsA and type1A counters on this component each go up by one for a placed piece of
    /// their kind.
    /// </summary>
    static Orenda Rent => Get<Orenda>("Plot");
    /// <summary>
    /// The first material's outline color is the tests' placement signal: green on a free spot, and
    /// red where a piece already stands or where a placed piece is aimed at in removal mode.
    /// </summary>
    static Color Outline(string name) => Get<MeshRenderer>(name).materials[0].GetColor("_OutlineColor");

    /// <summary>Owns the empty lot and stands on it in life mode.</summary>
    void OnThePlot()
    {
        LaunchGame();
        // OnBuyHouse with the starting selection buys the lot, which takes Money from 200000 to
        // 180000. OnBackLife 1 then enters life mode, and the wait lets frames run before any
        // build press.
        Do("press GameManagers.OnBuyHouse", "press GameManagers.OnBackLife 1", "wait 0.1");
    }

    /// <summary>
    /// The order matters: open the menu, pick the category, pick the item, then press OnUseDet to
    /// show the preview piece.
    /// </summary>
    static void Preview(string category, string item) =>
        Do("press ControlBuilds.OnMenuObject true", "press ControlBuilds.OnEnableMenuObject " + category,
            "press ControlBuilds.OnEnableObject " + item, "press ControlBuilds.OnUseDet", "wait 0.1");

    [Fact]
    public void BuildMenusOpenOnlyOnThePlot()
    {
        OnThePlot();
        Do("press ControlBuilds.OnMenuObject true");
        // The construction menu and the interior menu each show their own buttons, and the other
        // set stays hidden.
        Assert.True(Active("MenuObject") && Active("ObjectButtonHouseBuild") && !Active("ObjectButtonInterer"));
        Do("press ControlBuilds.OnMenuObject2 true");
        Assert.True(Active("ObjectButtonInterer") && !Active("ObjectButtonHouseBuild"));
        // From the Bin the player is off the lot, so opening the menu shows the warning instead.
        Do("press ControlBuilds.OnCloseMenuBuilds", "go Bin", "press ControlBuilds.OnMenuObject true");
        Assert.True(Active("TextWarningBuild") && !Active("MenuObject"));
        Assert.True(Get<MeshRenderer>("BoxColliderEmpty").enabled);
        // The warning is gone by 3.1 s, but the BoxColliderEmpty renderer stays on until somewhere
        // between 3.1 s and 4.1 s.
        Do("wait 3.1");
        Assert.False(Active("TextWarningBuild"));
        Assert.True(Get<MeshRenderer>("BoxColliderEmpty").enabled);
        Do("wait 1");
        Assert.False(Get<MeshRenderer>("BoxColliderEmpty").enabled);
    }

    [Fact]
    public void CategoryFillsTheButtonsAndAnItemShowsItsCost()
    {
        OnThePlot();
        Do("press ControlBuilds.OnMenuObject2 true", "press ControlBuilds.OnEnableMenuObject Interior");
        var buttons = Get<ControlBuilds>("ControlBuilds").ButtonsBuildMenu;
        // Interior fills the buttons in this order, so slot 2 is Bed and TextCostButton2 shows its
        // cost of 2000.
        Assert.Equal(new[] { "Sofa", "Table", "Bed", "Lamp" }, System.Array.ConvertAll(buttons, b => b.name));
        Assert.Equal("Bed", buttons[2].GetComponent<Image>().sprite.name);
        Assert.Equal(("2000", "INTERIOR"), (TextOf("TextCostButton2"), TextOf("TextNameDet")));
        // The selected category's button is tinted to this green, (112, 255, 107).
        Assert.Equal(new Color(112 / 255f, 1, 107 / 255f, 1), Get<Image>("Interior").color);
        Do("press ControlBuilds.OnEnableObject Bed");
        Assert.Equal(("2000", Color.white), (TextOf("TextCost"), Get<Text>("TextCost").color));
        PlayerPrefs.SetInt("Money", 1999);
        // Bed is pressed again after Money is lowered so its cost is checked anew: 1999 is below
        // 2000, so the text turns red.
        Do("press ControlBuilds.OnEnableObject Bed");
        Assert.Equal(Color.red, Get<Text>("TextCost").color);
        Do("press ControlBuilds.OnCloseMenuBuilds");
        Assert.False(Active("MenuObject") || Active("ButtonUseDetal"));
    }

    [Fact]
    public void PreviewFollowsTheAimAndTurns()
    {
        OnThePlot();
        Preview("Construction", "Floor");
        var floor = Play.Find("Floor").transform;
        Assert.True(floor.gameObject.activeInHierarchy);
        // The floor preview appears 3 units down z from the player's spot and sits 0.015 below
        // ground level.
        Assert.True(Vector3.Distance(new Vector3(0, -0.015f, -3), floor.position) < 1e-4f);
        Assert.Equal(Color.green, Outline("Floor"));
        // At slider value 4.3 the preview moves to z = -1.5 after a frame.
        Do("slide SliderDistance 4.3", "wait 0.04");
        Assert.Equal(-1.5f, floor.position.z, 3);
        // OnRotateOB 0 gives 135 degrees and OnRotateOB 1 then gives 90, so the two presses turn
        // 45 degrees in opposite directions.
        Do("press ControlBuilds.ButtonInterfaceSpawn Rotate", "press ControlBuilds.OnRotateOB 0");
        Assert.Equal(135, floor.eulerAngles.y, 2);
        Do("press ControlBuilds.OnRotateOB 1");
        Assert.Equal(90, floor.eulerAngles.y, 2);
        Do("press ControlBuilds.ButtonInterfaceSpawn Cancel");
        // Cancel does not destroy the preview: it stays in the scene, inactive, under
        // ParentDetals.
        Assert.False(floor.gameObject.activeSelf);
        Assert.Equal("ParentDetals", floor.parent.name);
        Preview("Construction", "Window");
        Do("look WallOpening");
        // When the aim is on WallOpening, the window snaps exactly onto WindowPoint.
        Assert.Equal(Play.Find("WindowPoint").transform.position, Play.Find("Window").transform.position);
    }

    [Fact]
    public void ShortOfMoneyAnAdPaysForThePiece()
    {
        OnThePlot();
        Do("press GameManagers.OnBuyReklamaHouse");
        PlayerPrefs.SetInt("Money", 100);
        Preview("Construction", "Floor");
        // With only 100 of Money the preview is replaced by the ad offer, and no piece is recorded
        // as LastEnableObject.
        Assert.True(Active("ObjectReklama"));
        Assert.Null(Get<ControlBuilds>("ControlBuilds").LastEnableObject);
        Do("press ControlBuilds.OnGoGetMoney");
        // Watching the ad adds 1200, so Money goes from 100 to 1300, and TextMoney follows.
        Assert.Equal((1300, "1300"), (PlayerPrefs.GetInt("Money"), TextOf("TextMoney")));
        Assert.False(Active("ObjectReklama"));
    }

    [Fact]
    public void PlacingTakesThePriceCountsAndSaves()
    {
        OnThePlot();
        Preview("Construction", "Floor");
        Do("press ControlBuilds.ButtonInterfaceSpawn Spawn");
        var placed = Play.Find("Floor(Clone)");
        // The floor costs 500: 180000 - 500 = 179500. floorsA and ThisNumSav each count it once.
        Assert.Equal((179500, 1, 1), (PlayerPrefs.GetInt("Money"), Rent.floorsA, PlayerPrefs.GetInt("ThisNumSav")));
        // The placed clone becomes solid: layer 0, a non-trigger collider and the Mobile/Diffuse
        // shader.
        Assert.Equal((0, false, "Mobile/Diffuse"), (placed.layer, placed.GetComponent<BoxCollider>().isTrigger, Get<MeshRenderer>("Floor(Clone)").materials[0].shader.name));
        // Save slot 0 holds the piece's flag, its code and its position, with z = -3 as in the
        // preview.
        Assert.Equal((1, 1, -3f), (PlayerPrefs.GetInt("YesSave0"), PlayerPrefs.GetInt("NumCodeDetal0"), PlayerPrefs.GetFloat("PosZ0")));
        Preview("Construction", "Floor");
        // A second floor on the same spot is outlined red, and Spawn refuses it, so Money stays at
        // 179500.
        Assert.Equal(Color.red, Outline("Floor"));
        Do("press ControlBuilds.ButtonInterfaceSpawn Spawn");
        Assert.Equal(179500, PlayerPrefs.GetInt("Money"));
        Do("press ControlBuilds.ButtonInterfaceSpawn Cancel", "go Bin");
        Preview("Interior", "Sofa");
        Do("press ControlBuilds.ButtonInterfaceSpawn Spawn");
        // Away at the Bin, the sofa Spawn is refused, so Money and type1A do not change.
        Assert.Equal((179500, 0), (PlayerPrefs.GetInt("Money"), Rent.type1A));
        Do("go Plot", "press ControlBuilds.ButtonInterfaceSpawn Spawn");
        // Back on the Plot the same preview places the sofa: 179500 - 1500 = 178000, and type1A
        // becomes 1.
        Assert.Equal((178000, 1), (PlayerPrefs.GetInt("Money"), Rent.type1A));
    }

    [Fact]
    public void PlacedPiecesComeBackNextLaunch()
    {
        OnThePlot();
        Preview("Interior", "Sofa");
        // The sofa is rotated before Spawn, and quit then writes out the prefs file that
        // LaunchGame reads back.
        Do("press ControlBuilds.ButtonInterfaceSpawn Rotate", "press ControlBuilds.ButtonInterfaceSpawn Spawn", "quit");
        LaunchGame();
        var sofa = Play.Find("Sofa(Clone)").transform;
        // The rebuilt clone gets back its saved position, its 90-degree turn and its solid
        // collider.
        Assert.True(Vector3.Distance(new Vector3(0, -0.015f, -3), sofa.position) < 1e-4f);
        Assert.Equal(90, sofa.eulerAngles.y, 2);
        Assert.False(sofa.GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void RemovedPieceStaysGone()
    {
        OnThePlot();
        Preview("Construction", "Floor");
        // Slider value 5 moves the aim away from the placed floor, so the lamp preview is not
        // refused.
        Do("press ControlBuilds.ButtonInterfaceSpawn Spawn", "slide SliderDistance 5");
        Preview("Interior", "Lamp");
        // Smen switches to removal mode, and aiming at the placed lamp outlines it red.
        Do("press ControlBuilds.ButtonInterfaceSpawn Spawn", "press ControlBuilds.ButtonInterfaceSpawn Smen", "look Lamp(Clone)");
        Assert.Equal(Color.red, Outline("Lamp(Clone)"));
        Do("press RayDestroy.OnRotateOB 0");
        Assert.Equal(90, Play.Find("Lamp(Clone)").transform.eulerAngles.y, 2);
        // The wait lets the destroyed lamp leave the scene before the removal interface is closed.
        Do("press RayDestroy.OnDestroyOB", "wait 0.02", "press RayDestroy.OnCloseButDestroy");
        Assert.Null(Play.Find("Lamp(Clone)"));
        Assert.False(Active("InterfaceButBuildsDestroy") || Get<ControlBuilds>("ControlBuilds").EnableRay);
        LaunchGame();
        Assert.Null(Play.Find("Lamp(Clone)"));
        // After the relaunch the lamp is still absent while the floor is back, so removal also
        // updated the save.
        Assert.NotNull(Play.Find("Floor(Clone)"));
    }
}
