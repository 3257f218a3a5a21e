/*
 * Tests cleaning and what follows from it. Only one of the two tools can be held at a time. Wiping
 * a grime object lowers its FadeA from 100, and wiping enough drops a Paket bag worth the amount
 * cleaned, which sells at the bin. The tests also check grime growing back and the door toggle.
 * Each test starts with LaunchGame and aims with "look" before OnUseButton acts on the aimed
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CleanTests : Scene
{
    static PilesosAndScrebok Tools => Get<PilesosAndScrebok>("PilesosAndScrebok");
    static WindowGraz Grime(string name) => Get<WindowGraz>(name);

    [Fact]
    public void OneToolAtATime()
    {
        LaunchGame();
        // Skrebok is pressed while Pilesos is already up, and only Pilesos comes out: a tool must
        // be put down before the other is taken.
        Do("press PilesosAndScrebok.OnOpenCloseInventory 0", "press PilesosAndScrebok.OnPilesosUpDown", "press PilesosAndScrebok.OnSkrebokUpDown");
        Assert.True(Active("InterfaceInventory") && Active("OBPilesos") && !Active("OBSkrebok") && !Active("ButtonInventory"));
        Assert.Equal("SpritePilesosYes", Get<Image>("ImageButPilesos").sprite.name);
        Do("press PilesosAndScrebok.OnPilesosUpDown", "press PilesosAndScrebok.OnSkrebokUpDown");
        Assert.Equal(("SpritePilesosNo", "SpriteSkrebokYes"), (Get<Image>("ImageButPilesos").sprite.name, Get<Image>("ImageButSkrebok").sprite.name));
        Do("look Vacuum", "press PilesosAndScrebok.OnUseButton 1");
        Assert.True(Active("Vacuum") && !Active("OBPilesos"));
        Do("press PilesosAndScrebok.OnOpenCloseInventory 1");
        // Closing the inventory puts the held tool away and clears ModePilesosScreb.
        Assert.True(!Active("OBSkrebok") && !Active("InterfaceInventory") && Active("ButtonInventory"));
        Assert.Equal("", Tools.ModePilesosScreb);
        // After a frame, using the Vacuum object hides it and takes up the Pilesos.
        Do("wait 0.02", "press PilesosAndScrebok.OnUseButton 1");
        Assert.True(!Active("Vacuum") && Active("OBPilesos"));
        Assert.Equal("Pilesos", Tools.ModePilesosScreb);
    }

    [Fact]
    public void CleaningDropsABagWorthWhatWasCleaned()
    {
        LaunchGame();
        Do("press PilesosAndScrebok.OnSkrebokUpDown", "look FloorDirt", "press PilesosAndScrebok.OnUseButton 1", "wait 1");
        // A second of Skrebok on FloorDirt leaves it at 100, so that tool does not clean the
        // floor.
        Assert.Equal(100, Grime("FloorDirt").FadeA);
        Do("press PilesosAndScrebok.OnUseButton 0", "look WindowDirt", "press PilesosAndScrebok.OnUseButton 1", "wait 1");
        // One second on WindowDirt takes FadeA from 100 to 90. That 10 shows as "10%" and as a 0.1
        // circle fill.
        Assert.Equal(90, Grime("WindowDirt").FadeA, 1);
        Assert.Equal("10%", TextOf("TextProcent"));
        Assert.Equal(0.1f, Get<Image>("ImageCircle2").fillAmount, 2);
        Do("press PilesosAndScrebok.OnUseButton 0", "wait 1");
        // When the button is released, cleaning stops, so FadeA stays at 90 for the next second.
        Assert.Equal(90, Grime("WindowDirt").FadeA, 0);
        Do("press PilesosAndScrebok.OnUseButton 1", "wait 9.5");
        // 9.5 more seconds clears the remaining 90 at 10 per second. In total 100 was cleaned, and
        // the bag carries exactly that.
        Assert.Equal(100, Play.Find("Paket(Clone)").GetComponent<Paket>().MonetZapoln);
        Assert.True(Grime("WindowDirt").FadeA <= 0);
        Object.Destroy(Play.Find("Paket(Clone)"));
        Grime("FloorDirt").FadeA = 8;
        // Only 8 is cleaned here, and unlike the 100 above it drops no bag.
        Do("press PilesosAndScrebok.OnSkrebokUpDown", "press PilesosAndScrebok.OnPilesosUpDown", "look FloorDirt", "press PilesosAndScrebok.OnUseButton 1", "wait 1.5");
        Assert.True(Grime("FloorDirt").FadeA <= 0);
        Assert.Null(Play.Find("Paket(Clone)"));
    }

    [Fact]
    public void BagIsCarriedToTheBinAndSold()
    {
        LaunchGame();
        Grime("FloorDirt").FadeA = 20;
        Do("press PilesosAndScrebok.OnPilesosUpDown", "look FloorDirt", "press PilesosAndScrebok.OnUseButton 1", "wait 2.5",
            "press PilesosAndScrebok.OnPilesosUpDown", "look Paket(Clone)", "press PilesosAndScrebok.OnUseButton 1");
        var bag = Play.Find("Paket(Clone)");
        // A held bag is on layer 2 and parented to SpawnPacket.
        Assert.Equal((2, "SpawnPacket"), (bag.layer, bag.transform.parent.name));
        Do("look Bin", "press PilesosAndScrebok.OnBackLPButton", "press PilesosAndScrebok.OnUseButton 1");
        // The bag is dropped back into the world on layer 0 with no parent.
        Assert.Equal(0, bag.layer);
        Assert.Null(bag.transform.parent);
        Do("look Paket(Clone)", "look Bin");
        // Looking at the Bin with empty hands does not set Tags to Musorka; only a carried bag
        // does.
        Assert.NotEqual("Musorka", Tools.Tags);
        Do("look Paket(Clone)", "press PilesosAndScrebok.OnUseButton 1", "look Bin");
        Assert.Equal("Musorka", Tools.Tags);
        Do("press PilesosAndScrebok.OnUseButton 1", "wait 0.02");
        // The bag sells for what was cleaned: 200000 + 20 = 200020. The sold bag is destroyed, so
        // its Unity bool check is false.
        Assert.Equal((200020, "200020"), (PlayerPrefs.GetInt("Money"), TextOf("TextMoney")));
        Assert.False(bag);
    }

    [Fact]
    public void GrimeComesBackUpTo100()
    {
        LaunchGame();
        Grime("WindowDirt").FadeA = 50;
        Do("wait 10");
        // In 10 s FadeA grows from 50 to 50.9, and the material alpha follows as FadeA / 100 =
        // 0.509.
        Assert.Equal(50.9f, Grime("WindowDirt").FadeA, 2);
        Assert.Equal(0.509f, Get<MeshRenderer>("WindowDirt").materials[0].color.a, 2);
        Do("wait 10");
        // FadeA stops growing at 100.
        Assert.Equal(100, Grime("FloorDirt").FadeA);
    }

    [Fact]
    public void DoorOpensThenCloses()
    {
        LaunchGame();
        var door = Get<OnDoor>("Door");
        Do("look Door", "press PilesosAndScrebok.OnUseButton 1");
        Assert.Equal((true, "DoorOpen"), (door.doorOpen, door._Animation.clip.name));
        // A press 0.5 s after opening leaves the door open, and a press 1.1 s after opening plays
        // DoorClose.
        Do("wait 0.5", "press PilesosAndScrebok.OnUseButton 1");
        Assert.True(door.doorOpen);
        Do("wait 0.6", "press PilesosAndScrebok.OnUseButton 1");
        Assert.Equal((false, "DoorClose"), (door.doorOpen, door._Animation.clip.name));
    }
}
