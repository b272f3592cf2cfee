// The rules the jobs rest on: the road's lane choice and batch size, the saved game data, traps and the keys.
using System.IO;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void CheckRandomTurnsARepeatedLaneIntoThePlainPieceAndKeepsAnother()
    {
        Game.Start("screen_splash");
        var road = new GameObject("road").AddComponent<RoadController>();
        // Each of the four lanes passed twice must come back as 3.
        for (int lane = 0; lane < 4; lane++) Assert.Equal(3, road.CHECKRANDOM(lane, lane));
        // When the two lanes differ, the second one (2 here) is returned unchanged.
        Assert.Equal(2, road.CHECKRANDOM(1, 2));
    }

    [Fact]
    public void CheckForPrevLaneMovesToANeighbouringLane()
    {
        Game.Start("screen_splash");
        var road = new GameObject("road").AddComponent<RoadController>();
        // Edge lanes have one neighbour, so lanes 0 and 3 must give 1 and 2 exactly.
        Assert.Equal(1, road.checkforPrevLane(0));
        Assert.Equal(2, road.checkforPrevLane(3));
        // The result for middle lanes is random, so repeated calls check that only the two
        // neighbours ever appear.
        for (int i = 0; i < 20; i++)
        {
            Assert.Contains(road.checkforPrevLane(1), new[] { 0, 2 });
            Assert.Contains(road.checkforPrevLane(2), new[] { 1, 3 });
        }
    }

    [Fact]
    public void ADifficultBatchLaysTwentyRowsOfFourPiecesARingAndACollider()
    {
        Game.Drive("0.1");
        var before = Game.Pieces();
        Game.Get<RoadController>().difficult_Lanes();
        // Six new pieces per row over twenty rows gives 120 pieces added by one batch.
        Assert.Equal(before + 20 * 6, Game.Pieces());
    }

    [Fact]
    public void LoadGameDataShowsTheTutorialOnTheFirstThreeLoadsOnly()
    {
        Game.Start("screen_splash");
        // The first three loads must all show the tutorial.
        for (int load = 1; load <= 3; load++)
        {
            Global.loadGameData();
            Assert.True(Global.showTutorial);
        }
        Global.loadGameData();
        Assert.False(Global.showTutorial);
        // The fourth load hides it, and the stored counter stays at 3 rather than rising to 4.
        Assert.Equal(3, PlayerPrefs.GetInt("tutorialCounter"));
    }

    [Fact]
    public void SaveGameDataKeepsTheHigherBest()
    {
        Game.Start("screen_splash", "Score=10");
        Global.bestScore = 7;
        // A stored 10 beats 7, so the saved value stays 10.
        Global.saveGameData();
        Assert.Equal(10, PlayerPrefs.GetInt("Score"));
        Global.bestScore = 12;
        Global.saveGameData();
        // A best of 12 beats the stored 10 and must reach the prefs file itself.
        Assert.Contains("Score=12", File.ReadAllText(Game.PrefsFile));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void TrapsPauseTheMusicPlayTheTrapSoundAndEndTheGame(int piece)
    {
        Game.Drive("0.1");
        Game.Ahead(piece, 0.8f);
        Game.Do("wait 0.3");
        Assert.Contains("AudioSource camera: Pause music", Game.Log);
        Assert.Contains("AudioSource car: Play player_trap_clip", Game.Log);
        // Neither trap piece spawns an explosion.
        Assert.Null(Game.Find("explosion(Clone)"));
        // Only after 2.0 seconds in all does the play-again screen show.
        Game.Do("wait 1.7");
        Assert.True(Game.Shows("cs_playagain"));
    }

    [Fact]
    public void KeyKRestartsAndKeyQQuitsToTheMenu()
    {
        var car = Game.Drive("0.5");
        Game.Do("key K");
        Assert.Equal(0, Game.Pieces());
        // The restart clears every piece and returns the car to z = 0.
        Assert.Equal(0, car.position.z);
        Game.Do("key Q");
        Assert.Equal("screen_menu", Engine.scene);
    }
}
