using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PeopleTests
{
    /// <summary>
    /// Counts lines rather than occurrences, so each empty slot on screen counts once.
    /// </summary>
    static int Slots(string screen) => screen.Split('\n').Count(line => line.Contains("Slot_Empty(Clone)"));

    [Fact]
    public void UnlockingASlotCostsTwoToThePowerOfTheSlotsUpTo32()
    {
        Play.NewGame();
        var game = Play.Game;
        int food = game.MeatStorage;
        // At 3 slots, unlocking costs 2^3 = 8 food.
        var screen = Play.Do("click Unlock", "show");
        Assert.Equal(food - 8, game.MeatStorage);
        Assert.Equal(4, Slots(screen));
        Assert.Contains("\"Meat: 16\"", screen);
        Assert.Contains("People | <color=red>2</color>/4", screen);

        // Sets storage to exactly 15, one short of the 2^4 = 16 that the fifth slot costs.
        game.gainStorage(15 - game.MeatStorage);
        screen = Play.Do("click Unlock", "show");
        Assert.Contains("Content \"No Enough Food to Unlock!\"", screen);
        Assert.Equal(15, game.MeatStorage);
        Assert.Equal(4, Slots(screen));

        // unlockSlot adds slots without spending food; at 32 the unlock slot is no longer offered.
        for (int slots = 4; slots < 32; slots++) game.unlockSlot(0);
        screen = Play.Do("click Close", "show");
        Assert.Equal(32, Slots(screen));
        Assert.DoesNotContain("Slot_Unlock", screen);
    }

    [Fact]
    public void DraggingMovesAPersonToAnEmptySlotAndAFailedDropLeavesThemWhereTheyWere()
    {
        Play.NewGame();
        var (person, other) = (Play.Game.PeopleList[0], Play.Game.PeopleList[1]);
        var empty = Play.FreeSlot();
        var screen = Play.Do($"drag {Play.Id(person)} {Play.Id(empty)}", "show");
        Assert.Same(empty.transform, person.transform.parent);
        Assert.Contains("sound: SoundManager plays Drag", screen);

        // Dropping onto an occupied slot or onto a non-slot must leave the person in the slot they
        // came from.
        Play.Do($"drag {Play.Id(person)} {Play.Id(other)}");
        Assert.Same(empty.transform, person.transform.parent);
        Play.Do($"drag {Play.Id(person)} TopPanel");
        Assert.Same(empty.transform, person.transform.parent);

        Play.Do("click Train", $"drag {Play.Id(person)} NormalSlot");
        Assert.Equal("NormalSlot", person.transform.parent.name);
        // Once NormalBtn is pressed, a person in NormalSlot is reported as not draggable and stays
        // put.
        Assert.Contains("can't be dragged", Play.Do("click NormalBtn", $"drag {Play.Id(person)} {Play.Id(empty)}"));
        Assert.Equal("NormalSlot", person.transform.parent.name);
    }

    [Fact]
    public void ClickingAPersonShowsTheirData()
    {
        Play.NewGame();
        foreach (var person in Play.Game.PeopleList)
        {
            var screen = Play.Do($"click {Play.Id(person)}", "show");
            Assert.Contains($"Data \"Name: {person.Name} | Age: {person.Age} | Generation: 0 | Gender: {person.Sex} | -------------------------"
                + $" | Strength: {CommonAPI.Round(person.Strength, 1)} | Intelligence: {CommonAPI.Round(person.Intelligence, 1)}"
                + $" | Charm: {CommonAPI.Round(person.Charisma, 1)}\"", screen);
            var profile = GameObject.Find("Profile").transform;
            Assert.Equal(person.getRarityColor(), profile.GetComponent<Image>().color);
            Assert.Equal("Portrait(Clone)", profile.GetChild(0).name);
            // Only one portrait may exist, so clicking several people in turn must replace it
            // rather than stack them.
            Assert.Equal(1, profile.childCount);
            Assert.DoesNotContain("MakeLovePanel", screen);
        }
    }

    [Fact]
    public void BottomButtonsSwitchPanelsAndARedDotMarksOneLeftWithSomeoneIdle()
    {
        Play.NewGame();
        string[] panels = { "MakeLovePanel", "TrainPanel", "ResearchPanel", "HuntPanel" };
        // The rotated list pairs each button with its own panel, e.g. Marriage with MakeLovePanel.
        foreach (var (button, panel) in new[] { "Train", "Research", "Hunt", "Marriage" }.Zip(panels.Skip(1).Append(panels[0])))
        {
            var screen = Play.Do($"click {button}", "show");
            Assert.Contains($" {button} [button, can't be pressed]", screen);
            // Exactly one panel is visible at a time.
            Assert.Equal(new[] { panel }, panels.Where(p => screen.Contains($" {p}\n")));
        }
        Play.Do($"drag {Play.Id(Play.Game.PeopleList[0])} CoupleSlot1");
        // With someone in CoupleSlot1, the dot shows on other panels but not on the marriage
        // panel.
        Assert.Contains(" RedDot", Play.Do("click Train", "show"));
        Assert.DoesNotContain(" RedDot", Play.Do("click Marriage", "show"));
    }

    [Fact]
    public void TheMessageBoxShowsTheLastTwoMessagesAndSoundsPlay()
    {
        Play.NewGame();
        foreach (var message in new[] { "one", "two", "three" }) Play.Game.MessageBox.addMsg(message);
        var screen = Play.Do("wait 0.1", "show");
        Assert.Contains("Text \"two | three\"", screen);
        Assert.Contains("sound: SoundManager plays Notice", screen);
        // The trailing newline keeps ButtonClick from also matching ButtonClick2.
        Assert.Contains("plays ButtonClick2\n", Play.Do("click Train", "show"));
        Assert.Contains("plays ButtonClick\n", Play.Do("click Unlock", "show"));
        Assert.Contains("plays Popup\n", Play.Do("click HomeBtn", "show"));
    }
}
