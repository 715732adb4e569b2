// The game's start (003): MainContextRoot wakes from the host's scene, the context launches, the bootstrap binds
// and StartCommand starts the managers; the menu shows its labels; quitting saves and the next start reads it back.
using System;
using System.IO;
using Host;
using TMPro;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GameStartTests : GameTest
{
    [Fact]
    public void StartShowsTheMenuWithTheCurrencyLabelsFilled()
    {
        Start();

        string screen = EngineHost.Describe();
        Assert.Contains("PlayButton [button]", screen);
        Assert.DoesNotContain("PlayScreen", screen);
        Assert.DoesNotContain("PausePopup", screen);
        Assert.Equal("Coins 100", Text("CoinsLabel"));
        Assert.Equal("Level 1", Text("LevelNumber"));
        Assert.Equal("XP 0", Text("XpLabel"));
        Assert.Equal("50", Text("RewardedCoinsAmount"));
        Assert.False(EngineHost.Click("PauseButton"));
    }

    [Fact]
    public void QuitSavesAndTheNextStartReadsTheSaveBack()
    {
        Start();
        Get<CurrencyManager>().AddCurrency(CurrencyType.Coins, 25, false);
        Assert.Equal("Coins 125", Text("CoinsLabel"));

        EngineHost.ApplicationQuit();
        Start();

        Assert.True(Get<DataManager>().HasSavedData);
        Assert.Equal("Coins 125", Text("CoinsLabel"));
    }
}
