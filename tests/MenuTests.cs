/*
 * Xunit tests that drive the main menu, level select, garage and shop by object name and check the
 * player state kept in PlayerData. Play.NewStart starts the game on a new data folder and returns
 * that folder; handing it back starts again on what was saved there, which is how progress across
 * runs is checked. Play.Run runs commands in order, such as clicking a named object or running
 * frames of 0.02 s, and returns text in which the tests look for store pages, ads and refused
 * clicks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Debug.isDebugBuild is true in builds with DEBUG defined, so such a build expects 50500
    /// starting gold and any other build expects 500.
    /// </summary>
    static readonly int StartingGold = Debug.isDebugBuild ? 50500 : 500;

    /// <summary>
    /// A turn of θ about y gives a quaternion y of sin(θ/2), so ten degrees makes sin 5° ≈ 0.0872,
    /// which is checked to three places.
    /// </summary>
    [Fact]
    public void AFirstStartLoadsTheDefaultsOpensLevelOneShowsTheCarAndTurnsTheCamera()
    {
        Play.NewStart();
        // With the start's own frame, 50 frames: one second.
        Play.Run("frames 49");

        Assert.Equal(StartingGold, PlayerData.Gold);
        Assert.Equal(1, PlayerData.highestLevel);
        Assert.True(Play.Find("Level1").GetComponent<Button>().interactable);
        Assert.True(Play.Find("Level1").transform.GetChild(0).GetComponent<Text>().enabled);
        Assert.False(Play.Find("Level1").transform.GetChild(1).GetComponent<Image>().enabled);
        Assert.False(Play.Find("Level2").GetComponent<Button>().interactable);
        Assert.True(Play.Active("MenuCar1"));
        Assert.False(Play.Active("MenuCar2"));
        // 10 degrees a second about y, for one second.
        Assert.Equal(Math.Sin(5 * Math.PI / 180), Play.Find("Camera").transform.rotation.y, 3);
    }

    [Fact]
    public void StartOffersTheSteeringChoiceOnceThenTheLevels()
    {
        string folder = Play.NewStart();
        // Only the first Start asks for the steering type; the choice is saved, so a later start
        // on the same folder goes straight to the levels.
        Play.Run("click Start");
        Assert.True(Play.Active("SteeringPanel"));
        Assert.False(Play.Active("LevelPanel"));

        Play.Run("click Steering2");
        Assert.Equal(2, PlayerData.steeringType);
        Assert.True(Play.Active("LevelPanel"));

        Play.NewStart(folder);
        Assert.Equal(2, PlayerData.steeringType);
        Play.Run("click Start");
        Assert.False(Play.Active("SteeringPanel"));
        Assert.True(Play.Active("LevelPanel"));
    }

    [Fact]
    public void ALevelButtonLoadsItsMissionAndALockedOneCantBeClicked()
    {
        string folder = Play.NewStart();
        PlayerData.highestLevel = 5;
        PlayerData.instance.SaveData();
        Play.NewStart(folder);
        Play.Run("click Start", "click Steering1");

        Assert.Contains("Level6 can't be clicked", Play.Run("click Level6"));
        Play.Run("click Level5");
        Assert.True(Play.Active("LoadingScreen"));
        Play.Run("frames 1");
        // Levels count from 1 and missions from 0, so Level5 gives missionLevel 4; the extra frame
        // lets the scene load, since LoadScene waits for the next frame.
        Assert.Equal(4, PlayerData.missionLevel);
        // Mission 4 has four bots.
        Assert.Equal(5, Play.Game.carList.Count);
    }

    [Fact]
    public void TheGarageSellsUpgradesForGoldDrivesTheChosenCarScrollsAndPaysForAnAd()
    {
        string folder = Play.NewStart();
        PlayerData.Gold = 300;
        // 100, then 200; the third costs 300 and nothing is left.
        Play.Run("click Garage", "click Up1", "click Up1", "click Up1");
        Assert.Equal(2, PlayerData.instance.carUpgrade[0].up[0]);
        Assert.Equal(0, PlayerData.Gold);
        // Car 0's 300 HP plus 50 for each of the two steps gives 400; the text has two spaces
        // after the label.
        Assert.Equal("Durability  400", Play.Find("Stat1").GetComponent<Text>().text);

        PlayerData.Gold = 5000;
        PlayerData.instance.carUpgrade[0].up[1] = 9;
        Play.Run("click Up2");
        Assert.Equal(10, PlayerData.instance.carUpgrade[0].up[1]);
        Assert.False(Play.Active("Up2"));

        for (int i = 1; i < 7; i++)
            PlayerData.instance.carUpgrade[i].own = true;
        // The garage is left and reopened so that the new ownership shows: with cars 0 to 6 owned,
        // there are seven car buttons.
        Play.Run("click Back", "click Garage");
        Assert.True(Play.Active("CarButton7"));
        Assert.False(Play.Active("CarButton8"));
        Assert.False(Play.Active("Left"));
        Play.Run("click Right", "frames 70");
        // Seventy frames are 1.4 s; the strip then stands at −850, at its end, so only Left is
        // offered.
        Assert.Equal(-850, Play.Find("CarButtons").transform.localPosition.x, 2);
        Assert.True(Play.Active("Left"));
        Assert.False(Play.Active("Right"));

        Play.Run("click CarButton4", "click Drive");
        Assert.False(Play.Active("Drive"));
        // Buttons count from 1 and cars from 0, so CarButton4 makes car 3 current.
        Assert.Equal(3, PlayerData.curentCar);
        Assert.Contains("Ad: rewarded video watched", Play.Run("click Earn"));
        // 5000, less 1000 for Up2's tenth step, plus the ad's 50, gives 4050.
        Assert.Equal(4050, PlayerData.Gold);
        Play.Run("click Back");
        Assert.True(Play.Active("MenuCar4"));

        Play.NewStart(folder);
        Assert.Equal(3, PlayerData.curentCar);
        Assert.Equal(4050, PlayerData.Gold);
    }

    [Fact]
    public void TheShopSellsTheCarsNotOwned()
    {
        Play.NewStart();
        PlayerData.Gold = 1000;
        PlayerData.instance.SaveData();
        Play.Run("click Shop");
        // ShopCar2 is car 1, the first car not owned; its price of 1500 is more than the 1000
        // held, so Buy is disabled.
        Assert.True(Play.Active("ShopCar2"));
        Assert.Equal("1500", Play.Find("Buy").GetComponent<Text>().text);
        Assert.False(Play.Find("Buy").GetComponent<Button>().interactable);

        PlayerData.Gold = 2000;
        PlayerData.instance.SaveData();
        Play.Run("click Back", "click Shop", "click Buy");
        Assert.True(PlayerData.instance.carUpgrade[1].own);
        Assert.Equal(500, PlayerData.Gold);
        Play.Run("click ToGarage");
        Assert.True(Play.Active("GaragePanel"));
        Assert.True(Play.Active("GarageCar2"));
        Assert.True(Play.Active("CarButton2"));

        Play.Run("click Back", "click Shop");
        Assert.True(PlayerData.instance.carUpgrade[1].own);
        Assert.Equal(500, PlayerData.Gold);
        Assert.True(Play.Active("ShopCar3"));
        Assert.False(Play.Active("Left"));
        Play.Run("click Right");
        Assert.True(Play.Active("ShopCar4"));
        Play.Run("click Left");
        Assert.True(Play.Active("ShopCar3"));
        Assert.Contains("Ad: rewarded video watched", Play.Run("click Earn"));
        Assert.Equal(550, PlayerData.Gold);

        for (int i = 2; i < 11; i++)
            PlayerData.instance.carUpgrade[i].own = true;
        PlayerData.Gold = 100000;
        PlayerData.instance.SaveData();
        Play.Run("click Back", "click Shop", "click Buy");
        // With cars 0 to 10 owned, this buys car 11, the last one, leaving nothing to sell.
        Assert.True(Play.Active("AllBought"));
        Assert.False(Play.Find("Buy").GetComponent<Button>().interactable);
        // The garage shows the last car bought, as after any purchase.
        Play.Run("click ToGarage");
        Assert.True(Play.Active("GarageCar12"));
    }

    [Fact]
    public void FreeGamesAndRateUsOpenTheStorePages()
    {
        Play.NewStart();
        string output = Play.Run("click FreeGames", "click RateUs");
        Assert.Contains("OpenURL: market://search?q=pub:Example+Publisher+One", output);
        Assert.Contains("OpenURL: market://details?id=com.gamemaveric.ramarena", output);
    }

    [Fact]
    public void ProgressIsSavedOnQuitAndKeptFromRunToRunUntilCleared()
    {
        string folder = Play.NewStart();
        PlayerData.Gold = 777;
        // Quit sends OnApplicationQuit to the live behaviours, and the gold is expected to be
        // saved at that point.
        Application.Quit();
        Play.NewStart(folder);
        Assert.Equal(777, PlayerData.Gold);

        Play.Run("context PlayerData Clear");
        Play.NewStart(folder);
        Assert.Equal(StartingGold, PlayerData.Gold);
    }
}
