/*
 * Xunit tests of a running mission: the cars' starting points and stats, ramming damage and its
 * smoke and explosion stages, the bots' chasing, the death zone, winning, losing, pausing and the
 * damping of the player's velocity. Play.Mission starts a mission after Play.NewStart, and
 * Play.Game is the running GameManager, whose carList holds the player first and the bots after
 * it. Play.Run commands make one car ram another at a given speed, drop a car into the death zone
 * or run frames of 0.02 s; a destroyed car leaves carList, so the indexes after it move down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    [Fact]
    public void AMissionStartsWithThePlayerAndItsBotsOnTheRingWithTheirStats()
    {
        Play.NewStart();
        PlayerData.instance.carUpgrade[0].up[0] = 2;
        PlayerData.instance.carUpgrade[0].up[2] = 4;
        Play.Mission(3);

        // Mission 2: three bots at enemyLvL 1.
        List<CarInList> cars = Play.Game.carList;
        Assert.Equal(4, cars.Count);
        Assert.False(cars[0].isBot);
        Assert.Equal(4, SpavnPoints().Distinct().Count());
        // Car 0's table entry plus 50 a step: HP 300 + 2 steps, speed 400 + 4 steps.
        Assert.Equal(400, cars[0].carHP.maxHP);
        Assert.Equal(400, Play.Game.playerHPBar.maxValue);
        Assert.Equal(400, Play.Game.playerHPBar.value);
        RCCCarControllerV2 player = cars[0].GO.GetComponent<RCCCarControllerV2>();
        Assert.Equal(160, player.maxspeed, 3);
        Assert.True(player.steeringWheelControl);
        Assert.Same(cars[0].GO.transform, Play.Find("Camera").GetComponent<RCCCarCamera>().playerCar);
        for (int i = 1; i < 4; i++)
        {
            Assert.True(cars[i].isBot);
            Assert.Equal(PlayerData.instance.carSetings[cars[i].id].HP + 50, cars[i].carHP.maxHP);
            // Slider and text i − 1 belong to bot i, since index 0 of carList is the player.
            Assert.Equal(cars[i].carHP.maxHP, Play.Game.enemiSlidersSliders[i - 1].value);
            Assert.Contains(Play.Game.enemyTexts[i - 1].text, Play.Game.nameStrings);
        }
        Assert.False(Play.Active("Enemy4"));
    }

    [Fact]
    public void BotsTakeTheirOwnPointsOnTheRingAndNeverThePlayersCar()
    {
        Play.NewStart();
        Play.Mission(5);
        // For example, with the player on point 6 and the bots on 7, 1, 3 and 5, (7 − 6 + 8) % 8 =
        // 1, then 3, 5 and 7 follow; adding 8 keeps the difference from going negative.
        int[] points = SpavnPoints();
        // Four bots stand one, three, five and seven points on from the player.
        Assert.Equal(new[] { 1, 3, 5, 7 }, points.Skip(1).Select(p => (p - points[0] + 8) % 8));

        Play.NewStart();
        Play.Mission(26);
        // Mission(26) fills all eight points, one for the player and seven for bots, and no bot is
        // given car 0.
        Assert.Equal(8, SpavnPoints().Distinct().Count());
        Assert.DoesNotContain(Play.Game.carList.Skip(1), car => car.id == 0);
    }

    [Fact]
    public void RammingDealsDamageFromSpeedCappedAtAThirdOfMaxDamageOncePerSecond()
    {
        Play.NewStart();
        Play.Mission();
        CarInList player = Play.Game.carList[0];
        CarHP bot = Play.Game.carList[1].carHP;
        int hp = bot.maxHP;

        // Not above 5: no damage.
        Play.Run("ram 0 1 5", "frames 50");
        Assert.Equal(hp, bot.curretHP);
        // 10.1 * maxDamage 350 * damageMulnipl 0.02.
        Play.Run("ram 0 1 10.1");
        // 10.1 × 350 × 0.02 = 70.7, of which 70 comes off.
        Assert.Equal(hp - 70, bot.curretHP);
        Assert.Equal(hp - 70, Play.Game.enemiSlidersSliders[0].value);
        Assert.Equal(2, player.aggro);
        Play.Run("ram 0 1 30");
        Assert.Equal(hp - 70, bot.curretHP);

        // A second later, capped at 350 / 3.
        Play.Run("frames 50", "ram 0 1 30");
        // 30 × 350 × 0.02 = 210 is above 350 / 3 ≈ 116.7, so 116 more comes off: 70 + 116 = 186.
        Assert.Equal(hp - 186, bot.curretHP);
        Assert.True(bot.paraticliesWight.activeSelf);
    }

    [Fact]
    public void DamageSmokesBelowSeventyAndThirtyPercentExplodesAtZeroAndNeverHeals()
    {
        Play.NewStart();
        Play.Mission();
        CarHP bot = Play.Game.carList[1].carHP;
        bot.maxHP = bot.curretHP = 100;

        // A negative amount still takes its size off, so 100 becomes 80; 80% is not below 70%, so
        // there is no smoke yet.
        bot.TakeDamage(-20);
        Assert.Equal(80, bot.curretHP);
        Assert.False(bot.paraticliesWight.activeSelf);
        // 60 of 100 is below 70%, which brings white smoke.
        bot.TakeDamage(20);
        Assert.True(bot.paraticliesWight.activeSelf);
        // 25 is below 30%, so black smoke replaces the white.
        bot.TakeDamage(35);
        Assert.False(bot.paraticliesWight.activeSelf);
        Assert.True(bot.paraticliesBlack.activeSelf);
        // This would go to −25; HP stops at 0, the car dies, the explosion replaces the smoke and
        // the car leaves carList, so four cars become three.
        bot.TakeDamage(50);
        Assert.Equal(0, bot.curretHP);
        Assert.False(bot.alive);
        Assert.False(bot.paraticliesBlack.activeSelf);
        Assert.True(bot.paraticliesExplosion.activeSelf);
        Assert.Equal(3, Play.Game.carList.Count);
    }

    [Fact]
    public void ABotWaitsPicksATargetChasesItHitsItDrivesAwayAndPicksAgain()
    {
        Play.NewStart();
        Play.Mission();
        RCCAICarController ai = Play.Game.carList[1].GO.GetComponent<RCCAICarController>();

        // It waits 3 to 5 seconds.
        Play.Run("frames 145");
        // From the mission's start, 145 frames are 2.9 s, inside the shortest wait, so there is no
        // target yet; 110 more make 5.1 s, past the longest wait.
        Assert.Equal(Vector3.zero.ToString(), ai.target.ToString());
        Play.Run("frames 110");
        AssertChasing(ai);

        int hp = Play.Game.carList[0].carHP.curretHP;
        Play.Run("ram 1 0 20");
        Assert.True(Play.Game.carList[0].carHP.curretHP < hp);
        // First 8 below a spawn point, then the point itself.
        Assert.Equal(-8, ai.target.y);
        Play.Run("frames 20");
        Assert.Contains(Play.Game.spavnManagerScript.spavnPoints, p => p.position.ToString() == ai.target.ToString());

        // After 7 seconds away, a new target.
        Play.Run("frames 350");
        AssertChasing(ai);

        // Destroyed, it neither steers nor hits.
        CarInList bot = Play.Game.carList[1];
        bot.carHP.TakeDamage(bot.carHP.curretHP);
        Vector3 target = ai.target;
        // Every car moves 1 along x; a bot that was still steering would follow, so an unchanged
        // target shows it has stopped.
        foreach (CarInList car in Play.Game.carList)
            car.GO.transform.position = car.GO.transform.position + new Vector3(1, 0, 0);
        Play.Run("frames 6");
        Assert.Equal(target.ToString(), ai.target.ToString());
        hp = Play.Game.carList[0].carHP.curretHP;
        bot.GO.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        // The trigger message goes straight to the bot's first child, with the player's collider,
        // while the bot moves at 20.
        bot.GO.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", Play.Game.carList[0].GO.GetComponent<Collider>());
        Assert.Equal(hp, Play.Game.carList[0].carHP.curretHP);
    }

    /// <summary>The bot steers at a car, and follows it when it moves.</summary>
    static void AssertChasing(RCCAICarController ai)
    {
        // Single needs exactly one car on the target; positions are compared as text, which rounds
        // to two decimals, so smaller float error does not count.
        Transform target = Play.Game.carList.Single(car => car.GO.transform.position.ToString() == ai.target.ToString()).GO.transform;
        target.position = target.position + new Vector3(1, 0, 0);
        Play.Run("frames 6");
        Assert.Equal(target.position.ToString(), ai.target.ToString());
    }

    [Fact]
    public void ACarInTheDeathZoneIsDestroyed()
    {
        Play.NewStart();
        Play.Mission();
        CarInList bot = Play.Game.carList[1];

        Play.Run("fall 1");
        Assert.Equal(0, bot.carHP.curretHP);
        Assert.False(bot.GO.activeSelf);
        Assert.DoesNotContain(bot, Play.Game.carList);
        Assert.False(Play.Active("Enemy1"));
    }

    [Fact]
    public void TheLastBotDownWinsAndTheRateUsPanelFollowsMissionOne()
    {
        string folder = Play.NewStart();
        Play.Mission();
        int gold = PlayerData.Gold;

        // Each fallen bot leaves carList, so fall 1 takes the next bot each time; with two bots
        // down, 100 frames pass with no ad.
        Play.Run("fall 1", "fall 1");
        Assert.DoesNotContain("Ad:", Play.Run("frames 100"));
        // The win comes 75 frames, 1.5 s, after the last bot falls: nothing happens at 74, then
        // the interstitial ad and WinMenu come at the 75th.
        Play.Run("fall 1", "frames 74");
        Assert.False(Play.Active("WinMenu"));
        Assert.Contains("Ad: interstitial", Play.Run("frames 1"));
        Assert.True(Play.Active("WinMenu"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(gold + 100, PlayerData.Gold);
        Assert.Equal(2, PlayerData.highestLevel);
        Assert.False(Play.Active("RateUsPanel"));

        // Next loads mission 1 at the next frame; three falls and 75 frames win it.
        Play.Run("click Next", "frames 1", "fall 1", "fall 1", "fall 1", "frames 75");
        Assert.Equal(1, PlayerData.missionLevel);
        Assert.True(Play.Active("RateUsPanel"));
        Play.Run("click Star3");
        Assert.Equal(new float[] { 1, 1, 1, 0, 0 }, Play.Find("Stars").GetComponent<TalroDor.VSRATE.StarsManager>().stars.Select(s => s.GetComponent<UnityEngine.UI.Image>().color.a));
        Assert.Contains("OpenURL: market://details?id=com.gamemaveric.ramarena", Play.Run("click Rate"));

        Play.NewStart(folder);
        Assert.Equal(3, PlayerData.highestLevel);
    }

    [Fact]
    public void ThePlayerDownLosesForHalfTheReward()
    {
        Play.NewStart();
        Play.Mission();
        int gold = PlayerData.Gold;

        // Hit again once down, it loses once and is paid once.
        Play.Run("fall 0", "ram 1 0 30");
        Assert.Contains("Ad: interstitial", Play.Run("frames 75"));
        Assert.True(Play.Active("LoseMenu"));
        Assert.False(Play.Active("WinMenu"));
        Assert.Equal(gold + 50, PlayerData.Gold);
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndMenuOrRetryLoadTheirScene()
    {
        Play.NewStart();
        Play.Mission();
        Play.Run("click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Active("PauseMenu"));
        Assert.False(Play.Active("HUD"));
        Play.Run("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Active("HUD"));

        GameManager first = Play.Game;
        // Retry reloads the mission at the next frame, with a new GameManager, four cars and time
        // running again.
        Play.Run("click Pause", "click Retry", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(first, Play.Game);
        Assert.Equal(4, Play.Game.carList.Count);

        Play.Run("click Pause", "click Menu", "frames 1");
        Assert.True(Play.Active("MainMenu"));
    }

    [Fact]
    public void KostilBodyDampsASuddenChangeOfVelocity()
    {
        Play.NewStart();
        Play.Mission();
        Rigidbody body = Play.Game.carList[0].GO.GetComponent<Rigidbody>();

        // Under RangeLimitChange it stays.
        Play.Run("ram 0 1 0.4", "frames 1");
        Assert.Equal(0.4f, body.velocity.magnitude, 4);
        // Under twice the limit: the previous velocity times downChange.
        Play.Run("ram 0 1 1", "frames 1");
        // 0.4 × 0.9 = 0.36, so downChange is 0.9.
        Assert.Equal(0.36f, body.velocity.magnitude, 4);
        // Past it: times downChange squared.
        Play.Run("ram 0 1 5", "frames 1");
        // 0.36 × 0.9 × 0.9 = 0.2916.
        Assert.Equal(0.2916f, body.velocity.magnitude, 4);
    }

    /// <summary>The spawn point that each car of carList stands on.</summary>
    static int[] SpavnPoints()
    {
        Transform[] points = Play.Game.spavnManagerScript.spavnPoints;
        // FindIndex gives −1 for a car on no point; a car within 0.01 of a point counts as
        // standing on it.
        return Play.Game.carList.Select(car => Array.FindIndex(points, p => Vector3.Distance(p.position, car.GO.transform.position) < 0.01f)).ToArray();
    }
}
