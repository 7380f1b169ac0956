using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

public class PanelTests
{
    [Fact]
    public void AGrownCoupleHasAChildOfTheNextGenerationWhenTheHeartFillsTheBar()
    {
        Play.NewGame();
        var game = Play.Game;
        var (man, woman) = (game.PeopleList[0], game.PeopleList[1]);
        Play.Do($"drag {Play.Id(man)} CoupleSlot1", $"drag {Play.Id(woman)} CoupleSlot2");
        Assert.Contains("Too Young to Get Married !!", Play.Do("click Heart", "show"));
        Play.Do("click Close");
        Play.UntilYear(10);

        var screen = Play.Do("click Heart", "click Heart", "click Heart", "click Heart", "show");
        var child = Assert.Single(game.PeopleList.Except(new[] { man, woman }));
        Assert.Equal(1, child.Generation);
        Assert.Equal("ChildSlot", child.transform.parent.name);
        Assert.Contains("People | <color=orange>3/3</color>", screen);
        Assert.Contains("\"Gen. | 1\"", screen);
        Assert.Contains($"{man.Name} and {woman.Name} just <color=magenta> married </color> !", screen);
        Assert.Contains("plays Birth\n", screen);
        Assert.DoesNotContain(" Heart", screen);

        screen = Play.Do($"drag {Play.Id(child)} {Play.Id(Play.FreeSlot())}", "click Heart", "show");
        Assert.Contains("Content \"Population Full!\"", screen);
        Play.Do("click Close", "click Unlock");
        Play.UntilYear(game.RealTime + 10);
        var (parent, slot) = child.Sex == Sex.male ? (woman, "CoupleSlot2") : (man, "CoupleSlot1");
        screen = Play.Do($"drag {Play.Id(parent)} {Play.Id(Play.FreeSlot())}", $"drag {Play.Id(child)} {slot}", "click Heart", "show");
        Assert.Contains("Content \"People with the Same Sex Cannot Marry !!\"", screen);
        Assert.Equal(3, game.PeopleList.Count);
    }

    [Fact]
    public void TrainingRaisesRarityOneStepOrTwoForFood()
    {
        Play.NewGame();
        var game = Play.Game;
        Color[] rarities = { Constants.common, Constants.rare, Constants.epic, Constants.legend };
        int Rarity(Person p) => Array.IndexOf(rarities, p.GetComponent<Image>().color);
        var (normal, good) = (game.PeopleList[0], game.PeopleList[1]);
        var (normalRarity, goodRarity) = (Rarity(normal), Rarity(good));
        Assert.True(normalRarity < 3 && goodRarity < 2);

        int food = game.MeatStorage;
        var screen = Play.Do("click Train", $"drag {Play.Id(normal)} NormalSlot", "click NormalBtn",
            $"drag {Play.Id(good)} GoodSlot", "click GoodBtn", "show");
        Assert.Contains($"{good.Name} doesnt want to go to <color=lime>school</color>", screen);
        Assert.Contains(" NormalSlider [slider", screen);
        Assert.DoesNotContain(" NormalBtn", screen);
        Assert.False(normal.GetComponent<DragHandler>().enabled);
        Assert.Equal(food - 400 - 800, game.MeatStorage);

        screen = Play.Do("wait 10", "show");
        Assert.Equal((normalRarity + 1, goodRarity), (Rarity(normal), Rarity(good)));
        Assert.Contains($"{normal.Name} just <color=lime>graduated</color> from school !", screen);
        Assert.Contains("plays ProgressComplete\n", screen);
        Assert.Contains("Text \"Normal Train (400)\"", screen);
        Play.Do("wait 6");
        Assert.Equal(goodRarity + 2, Rarity(good));

        game.gainStorage(400 - game.MeatStorage);
        Assert.Contains("Content \"Not Enough Food\"", Play.Do("click NormalBtn", "show"));
        Assert.True(normal.GetComponent<DragHandler>().enabled);

        game.gainStorage(1000);
        Play.Do("click Close", "click NormalBtn");
        game.removePerson(normal);
        screen = Play.Do("wait 11", "show");
        Assert.Contains(" NormalBtn", screen);
        Assert.DoesNotContain(" NormalSlider", screen);
    }

    [Fact]
    public void ResearchOfEduHuntAndSexEndsInItsRewardAfterFortySeconds()
    {
        Play.NewGame();
        var game = Play.Game;
        var person = game.PeopleList[0];
        Play.Do("click Research", $"drag {Play.Id(person)} ResearchSlot");
        Assert.Contains("Content \"Too young to research !\"", Play.Do("click EduBtn", "show"));
        Play.Do("click Close");
        Play.UntilYear(10);
        game.gainStorage(5000);

        Play.Do("click EduBtn");
        Assert.False(person.GetComponent<DragHandler>().enabled);
        var screen = Play.Do("wait 40", "show");
        Assert.Contains("Research Completed | Your people learns things faster!", screen);
        Assert.Contains("plays ProgressComplete\n", screen);
        Assert.Equal((8 * 0.8f, 5 * 0.8f), (game.TrainPanel.goodTrainDuration, game.TrainPanel.normalTrainDuration));
        Assert.True(person.GetComponent<DragHandler>().enabled);

        Random.InitState(0);
        Assert.Contains("Your unlocked a new Hunt Slot !", Play.Do("click Close", "click HuntBtn", "wait 40", "show"));
        var unlocked = GameObject.Find("LockedHuntSlot1").transform;
        Assert.Equal((0, new Color(1, 1, 1)), (unlocked.childCount, unlocked.GetComponent<Image>().color));
        Random.InitState(1);
        RewardManager.Instance.RandomResearchReward(StudyType.hunt);
        Assert.Equal(2, game.GainMultiplier);
        Assert.Contains("Your people enjoy sex much better!", Play.Do("click Close", "click SexBtn", "wait 40", "show"));

        var other = game.PeopleList[1];
        Play.Do("click Close", "click Hunt", $"drag {Play.Id(other)} LockedHuntSlot1");
        Assert.Same(unlocked, other.transform.parent);
    }

    [Fact]
    public void AGrownHunterBringsMeatOrDiesWhileAChildIsSentBack()
    {
        Play.NewGame();
        var game = Play.Game;
        var (hunter, other) = (game.PeopleList[0], game.PeopleList[1]);
        Assert.Contains("Content \"Too young to hunt !\"", Play.Do("click Hunt", $"drag {Play.Id(hunter)} HuntSlot", "show"));
        Assert.Equal("LeftPanel", hunter.transform.parent.parent.name);
        Play.Do("click Close");
        Play.UntilYear(10);

        // Reopening the panel and research unlocking slots mid-hunt leave a hunt at two seconds.
        Play.Do($"drag {Play.Id(hunter)} HuntSlot", "click Train", "click Hunt");
        RewardManager.Instance.unlockHuntSlot();
        Play.Do("click Close");
        RewardManager.Instance.unlockHuntSlot();
        Play.Do("click Close");
        var slider = GameObject.Find("HuntSlider1").GetComponent<Image>();
        float fill = slider.fillAmount;
        Play.Do("wait 1");
        Assert.Equal(fill + 0.5f, slider.fillAmount, 0.02f);

        int food = game.MeatStorage;
        Random.InitState(0);
        var screen = Play.Do("wait 4.5", "show");
        Assert.Contains($"{hunter.Name} just found <color=cyan>a huge amount of  meat</color> !", screen);
        Assert.True(game.MeatStorage > food + 800);
        Assert.DoesNotContain("\"Gain/Yr | 0\"", screen);

        Random.InitState(146);
        screen = Play.Do("wait 4.5", "show");
        Assert.Contains($"{hunter.Name}<color=red> died </color> while hunting", screen);
        Assert.Equal(new[] { other }, game.PeopleList);
    }
}
