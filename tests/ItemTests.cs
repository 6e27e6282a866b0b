/*
 * Plays level 1 through Play's text commands and checks what items and guns change in the status
 * line, in scene objects found by type and in the recorded messages. Each Play sits in a using
 * declaration, so disposing it restores the console and fails the test if any exception was
 * logged.
 */
using System;
using System.Linq;
using GlobalData;
using Guns;
using PlayerData;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ItemTests
{
    [Fact]
    public void OffScreenEnemiesGetArrowsUntilSeenOrDead()
    {
        using Play play = new Play(1);
        Assert.Contains("enemies=2 arrows=2", play.Do("wait 2"));
        float[] angles = Object.FindObjectsOfType<ArrowIndicatorController>().Select(a => (float)Math.Round(a.transform.localEulerAngles.z)).ToArray();
        // The two arrows sit at mirrored angles, one on each side, and sorting keeps the check
        // independent of the order FindObjectsOfType returns them in.
        Assert.Equal(new[] { -59f, 59f }, angles.OrderBy(a => a));
        // Sending OnBecameVisible to the second enemy acts as if it had come on screen, which
        // should take its arrow away.
        GameController.Instance.Enemies[1].SendMessage("OnBecameVisible");
        Assert.Contains("enemies=2 arrows=1", play.Do("wait 0.2"));
        // One enemy left and no arrows means the shot killed the enemy that still had an arrow,
        // and its arrow went with it.
        Assert.Contains("enemies=1 arrows=0", play.Do("shoot", "wait 0.2"));
        play.Do("shoot", "wait 3", "shoot", "shoot", "wait 1", "shoot");
        Assert.Contains("enemies=2 arrows=1", play.Do("wait 3"));
    }

    [Fact]
    public void TheAttackBoosterMultipliesDamageForItsTimeThenCoolsDown()
    {
        using Play play = new Play(1);
        ItemCollectedData boosters = PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(ItemType.AttackBooster);
        SpriteRenderer crosshair = Object.FindObjectOfType<CrossHairController>().spriteRenderer;
        play.Do("wait 3", "shoot", "shoot", "wait 3", "shoot");
        Assert.Contains("kills=4/6", play.Do("boost", "shoot"));
        Assert.Equal(2, boosters.Quantity);
        Assert.Equal(Color.red, crosshair.color);
        Assert.All(Object.FindObjectsOfType<GunController>(), g => Assert.Equal(2, g.AttackPowerMultiply));

        Assert.Contains("enemies=2", play.Do("wait 6"));
        Assert.Equal(Color.white, crosshair.color);
        // Boosting again inside the cool-down spends nothing, so the count stays at 2.
        Assert.Contains("kills=4/6", play.Do("boost", "shoot"));
        Assert.Equal(2, boosters.Quantity);
        play.Do("wait 5", "boost");
        Assert.Equal(1, boosters.Quantity);
    }

    [Fact]
    public void GunsAreEquippedByIdAndAnUnknownIdIsRefused()
    {
        using Play play = new Play(1);
        Assert.Equal(new[] { "Gun_111", "Gun_211" }, Object.FindObjectsOfType<GunController>().Select(g => g.name));
        play.Do("wait 2", "shoot");
        Assert.Equal(new[] { 101, 111 }, play.Last(DuumMessageType.OnKillEnemy));
        Assert.Equal(150, GunFactory.Instance.Spawn(112, null).GetComponent<GunController>().damage);
        foreach (int id in new[] { 311, 121, 113 })
        {
            Assert.Throws<ArgumentException>(() => GunFactory.Instance.Spawn(id, null));
            Assert.Contains("Enemy type " + id + " doesn't exist", play.Output);
        }
    }
}
