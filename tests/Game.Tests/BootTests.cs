using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void SplashLeadsToTheMenuWhosePlayStartsOneNewGame()
    {
        Play.Start(0);
        Assert.Contains(" Logo ", Play.Do("show"));
        Assert.DoesNotContain(" Logo ", Play.Do("wait 2", "show"));
        var menu = Play.Do("wait 2", "show");
        Assert.Contains("Play [button]", menu);
        Assert.Contains("sound: MusicManager plays bgm (loop)", menu);

        var game = Play.Do("click Play", "wait 2", "show");
        foreach (var controller in new[] { "GameController", "AssetManager", "RewardManager", "MusicManager", "SoundManager" })
            Assert.Single(game.Split('\n'), line => line.EndsWith(" " + controller));
        Assert.Contains("RealTime \"Year | 1\"", game);
        Assert.Contains("People | <color=red>2</color>/3", game);
        Assert.Contains("Gen. | 0", game);
        Assert.Equal(3, game.Split('\n').Count(line => line.Contains("Slot_Empty(Clone)")));
        Assert.Contains("\"Meat: 8\"", game);
        Assert.Matches("Content \"<color=red>Goal</color> \\| (reach|store|survive)", game);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { Sex.male, Sex.female }, Play.Game.PeopleList.Select(p => p.Sex));
        Assert.All(Play.Game.PeopleList, p => Assert.Equal("LeftPanel", p.transform.parent.parent.name));

        Play.Do("click Close", "wait 4.1");
        Assert.Equal(3, Play.Game.RealTime);
    }
}
