using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameLoopTests
{
    [Fact]
    public void EachYearFoodFallsByTheCostAndPeopleGrowUpThenDieOld()
    {
        Play.NewGame();
        var game = Play.Game;
        int year = game.RealTime, food = game.MeatStorage;
        var screen = Play.Do("wait 2.1", "show");
        Assert.Equal(year + 1, game.RealTime);
        Assert.Equal(food - game.MeatConsumption, game.MeatStorage);
        Assert.Contains($"\"Year | {year + 1}\"", screen);
        Assert.Contains($"\"Food | {game.MeatStorage}\"", screen);
        Assert.Contains($"\"Cost/Yr | {game.MeatConsumption}\"", screen);
        Assert.Contains("age [image small", screen);

        screen = Play.UntilYear(10);
        Assert.All(game.PeopleList, p => Assert.Equal(AgeLevel.young, p.AgeLevel));
        Assert.Contains("<color=lime> growed up </color>", screen);
        Assert.DoesNotContain("age [image small", screen);

        game.gainStorage(10000);
        Assert.Contains($"\"Gain/Yr | {10000 / game.RealTime}\"", Play.Do("wait 0.1", "show"));
        Play.UntilYear(60);
        Assert.All(game.PeopleList, p => Assert.Equal(AgeLevel.old, p.AgeLevel));
        screen = Play.UntilYear(80);
        Assert.Contains("<color=red>died</color> because of too odd", screen);
        Assert.Single(game.PeopleList);
        Assert.Contains("People | <color=red>1</color>/3", screen);
    }

    [Fact]
    public void HungerKillsOneAYearThenGameOverLeadsHome()
    {
        Play.NewGame();
        var game = Play.Game;
        game.gainStorage(-game.MeatStorage - 1);
        var screen = Play.Do("wait 2.1", "show");
        Assert.Contains("<color=red>died</color> beacause of hunger", screen);
        Assert.Contains("Food | <color=red>-", screen);
        Assert.Single(game.PeopleList);
        Assert.Equal(0, Time.timeScale);

        screen = Play.Do("click Close", "wait 2.1", "show");
        Assert.Empty(game.PeopleList);
        Assert.Contains("beacause of hunger", screen);
        screen = Play.Do("click Close", "wait 1.1", "show");
        Assert.Contains("Game Over | Your people starved to death", screen);
        Assert.Contains("Text \"Home\"", screen);
        Assert.Contains("Play [button]", Play.Do("click Close", "wait 1", "show"));
    }

    [Fact]
    public void ReachingTheGoalShowsTheWinPopupThenHome()
    {
        var targets = new Dictionary<GameGoal, int>(Constants.GoalData);
        try
        {
            Constants.GoalData[GameGoal.Year] = 10;
            Play.Start(0, seed: 0);
            Assert.Contains("survive to Year <color=cyan>10</color>", Play.Do("wait 4", "click Play", "wait 2", "show"));
            Assert.Contains("Goal | <color=red>1</color>/10 Year", Play.Do("click Close", "show"));
            Assert.Contains("Goal | <color=orange>3</color>/10 Year", Play.UntilYear(3));
            Assert.Contains("Goal | <color=lime>7</color>/10 Year", Play.UntilYear(7));
            var screen = Play.UntilYear(10);
            Assert.Contains("Congratualtion, You have reached your goal ! | Time Spent: 0.3 mins", screen);
            Assert.Contains("Play [button]", Play.Do("click Close", "wait 1", "show"));
            Assert.Equal(1, Time.timeScale);
        }
        finally
        {
            foreach (var target in targets) Constants.GoalData[target.Key] = target.Value;
        }
    }

    [Fact]
    public void PauseStopsTimeAndHomeLeadsToAFreshGame()
    {
        Play.NewGame();
        var game = Play.Game;
        game.GainMultiplier *= 2;
        game.gainStorage(500);
        int year = game.RealTime, food = game.MeatStorage;
        var screen = Play.Do("click HomeBtn", "wait 4", "show");
        Assert.Contains("PausePanel", screen);
        Assert.Equal((year, food), (game.RealTime, game.MeatStorage));
        Play.Do("click Close", "wait 2.1");
        Assert.Equal(year + 1, game.RealTime);

        Assert.Contains("Play [button]", Play.Do("click HomeBtn", "click Home", "wait 1", "show"));
        screen = Play.Do("click Play", "wait 2", "show");
        Assert.Contains("\"Year | 1\"", screen);
        Assert.Contains("People | <color=red>2</color>/3", screen);
        Assert.Contains("\"Gain/Yr | 0\"", screen);
        Assert.Equal(1, game.GainMultiplier);
        Assert.Contains("Content \"<color=red>Goal</color>", screen);
        Assert.Equal(2, game.PeopleList.Count);
        Assert.Contains("\"Year | 3\"", Play.Do("click Close", "wait 4.1", "show"));
    }
}
