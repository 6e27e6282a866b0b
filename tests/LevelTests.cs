/*
 * Plays whole levels by id through Play and checks the status line, popups, saved progress,
 * printed analytics and the last message of each type. Level 2 counts down, level 0 is the
 * tutorial, 2000 is endless and 1001 is a treasure level, as the assertions show. A buy without
 * BillingClient.PayForTest stays unpaid.
 */
using Enemies;
using GlobalData;
using PlayerData;
using UnityEngine;
using Xunit;
using Billing;

public class LevelTests
{
    /// <summary>
    /// Looked up on each access, so setting Quantity changes the entry the game itself reads.
    /// </summary>
    private static ItemCollectedData Revives
    {
        get { return PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(ItemType.Revive); }
    }

    [Fact]
    public void Level1IsWonWaveByWave()
    {
        using Play play = new Play(1);
        Assert.True(play.Scene.Ui.pauseButton.activeSelf);
        Assert.Contains("kills=0/6 gold=1,500 time=00:02 enemies=2", play.Do("wait 3"));
        Assert.Contains("enemies=2", play.Do("wait 10"));
        // With two enemies alive this gives null; after one is shot it gives the lone survivor,
        // found at Enemies[0].
        Assert.Null(GameController.Instance.LastEnemyStand());
        play.Do("shoot");
        Assert.Same(GameController.Instance.Enemies[0], GameController.Instance.LastEnemyStand());
        // In this count-up level scoring adds no time, so RemainingTime stays 0, whereas in level
        // 2 it adds 10 s.
        GameController.Instance.Score(10);
        Assert.Equal(0, GameController.Instance.RemainingTime);

        // Up to 20 rounds of waiting 2.5 s and shooting give later waves time to spawn until all 6
        // kills are made.
        string status = play.Do("shoot");
        for (int i = 0; i < 20 && !status.Contains("kills=6/6"); i++)
        {
            status = play.Do("wait 2.5", "shoot");
        }
        Assert.Contains("kills=6/6", status);
        Assert.Contains("popup=none", status);
        Assert.Contains("popup=win (", play.Do("wait 2"));
        Assert.Equal(30, PlayerDataHandler.Instance.Data.PlayerProgress.CurrentXP);
        Assert.Contains("event Level_1 Stage=Win", play.Output);
        Assert.Contains("Use_Revive=0 Gun_Use_1=111 Gun_Use_2=211", play.Output);
        Assert.Equal(new[] { 100, 100, 1 }, play.Last(DuumMessageType.OnHealthChanged));
        Assert.Equal(new[] { 1, 0 }, play.Last(DuumMessageType.OnTutorialEventFire));
    }

    [Fact]
    public void ARevivePlaysOnAndASecondLossEndsTheLevel()
    {
        using Play play = new Play(1);
        // After 40 s idle the revive offer is up and the game is paused with timeScale 0.
        Assert.Contains("popup=revive", play.Do("wait 40"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("HP=100/100", play.Do("use"));
        Assert.Equal(0, Revives.Quantity);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("popup=lose", play.Do("wait 30"));
        Assert.Contains("Stage=Lose", play.Output);
        Assert.Contains("Use_Revive=1", play.Output);
    }

    [Fact]
    public void WithoutAReviveItemAnUnpaidPurchaseChangesNothing()
    {
        using Play play = new Play(1);
        Revives.Quantity = 0;
        Assert.Contains("popup=buy-revive", play.Do("wait 40"));
        // Without PayForTest the purchase stays unpaid, the offer stays up and no revive is added.
        Assert.Contains("popup=buy-revive", play.Do("buy"));
        Assert.Contains("[Billing] buy_revive_ingame unpaid", play.Output);
        Assert.Equal(0, Revives.Quantity);
        Assert.Contains("popup=lose", play.Do("close", "wait 2"));
    }

    [Fact]
    public void APaidReviveIsSpentAtOnce()
    {
        using Play play = new Play(1);
        Revives.Quantity = 0;
        play.Do("wait 40");
        // Makes the following buy paid, so the bought revive is spent at once: HP refills and
        // Quantity is back to 0.
        BillingClient.PayForTest();
        string status = play.Do("buy");
        Assert.Contains("HP=100/100", status);
        Assert.Contains("popup=none", status);
        Assert.Equal(0, Revives.Quantity);
    }

    [Fact]
    public void ACountdownLevelIsLostWhenTimeRunsOut()
    {
        using Play play = new Play(2);
        Assert.Contains("time=00:30", play.Scene.Status());
        // 30 s minus 5.3 s leaves 24.7 s, shown as 00:25; Score(10) then adds 10 s, giving 00:35.
        Assert.Contains("time=00:25", play.Do("wait 5.3"));
        GameController.Instance.Score(10);
        Assert.Contains("time=00:35", play.Scene.Status());
        string status = play.Do("wait 40");
        // HP is still full at 00:00, so running out of time alone brings the revive offer.
        Assert.Contains("HP=100/100", status);
        Assert.Contains("time=00:00", status);
        Assert.Contains("popup=revive", status);
        Assert.Contains("popup=lose", play.Do("close", "wait 2"));
    }

    [Fact]
    public void TheTutorialTargetTakesNoDamage()
    {
        using Play play = new Play(0);
        Assert.False(play.Scene.Ui.pauseButton.activeSelf);
        Assert.Contains("HP=100/100 kills=0/2 gold=1,500 time=00:39 enemies=2", play.Do("wait 40"));
    }

    [Fact]
    public void LosingAllHPWinsAnEndlessLevel()
    {
        using Play play = new Play(2000);
        // Waiting 40 s after one kill ends the endless run with the win popup, and that one kill
        // is saved.
        Assert.Contains("popup=win (", play.Do("wait 2", "shoot", "wait 40"));
        Assert.Equal(1, PlayerDataHandler.Instance.Data.PlayerProgress.EndLess.numberOfKilledEnemy);
        Assert.InRange(play.Last(DuumMessageType.EndlessLevelCompleted)[0], 25, 35);
    }

    [Fact]
    public void ATreasureLevelReportsItsResult()
    {
        // The first Play is disposed before the second redirects the console; a won run reports 1,
        // a lost one 0.
        using (Play play = new Play(1001))
        {
            play.Do("wait 2", "shoot", "shoot", "wait 2");
            Assert.Equal(new[] { 1 }, play.Last(DuumMessageType.TreasureLevelCompleted));
        }
        using (Play play = new Play(1001))
        {
            play.Do("wait 40", "close", "wait 2");
            Assert.Equal(new[] { 0 }, play.Last(DuumMessageType.TreasureLevelCompleted));
        }
    }

    [Fact]
    public void ASummonedMinionKillsTheNearestEnemy()
    {
        using Play play = new Play(1);
        // The summoned minion has id 401 and makes a kill on its own within 8 s.
        play.Do("wait 2", "summon");
        BaseEnemy minion = Assert.Single(GameController.Instance.PlayerMinions);
        Assert.Equal(401, minion.id);
        Assert.Contains("kills=1/6", play.Do("wait 8"));
    }
}
