/*
 * Checks game rules directly rather than through typed input. The level time text is formatted
 * from a private static field, and room networks are queried by point. The checks also cover which
 * enemies an alert reaches and which attack state an alert picks.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void LevelTimeTextIsMinutesSecondsAndHundredths()
    {
        // 75.437 s is 1 min 15.437 s; the text shows .43 where rounding would give .44, so the
        // hundredths are cut off.
        typeof(GameManager).GetField("_levelTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 75.437f);

        Assert.Equal("01:15.43", GameManager.GetLevelTimeText());
    }

    [Fact]
    public void ADoorSplitsTheRoomNetworksUntilItExplodes()
    {
        Play.Level();
        RoomManager rooms = RoomManager.Instance;
        Vector3 roomA = new Vector3(5f, 0f, 5f);
        Vector3 roomB = new Vector3(5f, 0f, 15f);
        Vector3 roomC = new Vector3(5f, 0f, 25f);
        // The three points sit in Rooms A, B and C; the closed door keeps A apart from B, while B
        // and C are joined.
        Assert.False(rooms.ArePointsInSameNetwork(roomA, roomB));
        Assert.True(rooms.ArePointsInSameNetwork(roomB, roomC));

        Play.Find<Door>("Door").Explode(Vector3.forward);

        Assert.True(rooms.ArePointsInSameNetwork(roomA, roomC));
    }

    [Fact]
    public void AlertEnemiesSkipsCalmOtherNetworksAndEnemiesOutOfRange()
    {
        Play.Level();
        Enemy gunner = Play.Find<Enemy>("Gunner");
        Enemy brute = Play.Find<Enemy>("Brute");

        // A Calm alert changes nothing, and an Investigate alert from (3, 0, 9) does not reach the
        // Gunner, though 10 m is the radius.
        EnemyManager.Instance.AlertEnemies(gunner.transform.position, 10f, AlertLevel.Calm);
        EnemyManager.Instance.AlertEnemies(new Vector3(3f, 0f, 9f), 10f, AlertLevel.Investigate);
        Assert.Equal(AlertLevel.NotAlerted, gunner.AlertLevel);

        // A 1 m radius at the Gunner reaches it but not the Brute.
        EnemyManager.Instance.AlertEnemies(gunner.transform.position, 1f, AlertLevel.Investigate);
        Assert.Equal(AlertLevel.Curious, gunner.AlertLevel);
        Assert.Equal(AlertLevel.NotAlerted, brute.AlertLevel);

        EnemyManager.Instance.AlertEnemies(brute.transform.position, 10f, AlertLevel.Investigate);
        Assert.Equal(AlertLevel.Curious, brute.AlertLevel);
        // The Curious alert has become an InvestigateState component within 0.1 s.
        Play.Type("wait 0.1");
        Assert.IsType<InvestigateState>(gunner.GetComponent<EnemyState>());
    }

    [Fact]
    public void AnAttackAlertPicksTheStateForTheWeapon()
    {
        Play.Level();
        Enemy gunner = Play.Find<Enemy>("Gunner");
        Enemy brute = Play.Find<Enemy>("Brute");

        // An Attack alert picks the state by weapon, GunAttackState for the Gunner and
        // MeleeAttackState for the Brute, while Investigate gives InvestigateState.
        gunner.OnAlerted(Vector3.zero, AlertLevel.Attack);
        brute.OnAlerted(Vector3.zero, AlertLevel.Investigate);
        Play.Type("wait 0.1");
        Assert.IsType<GunAttackState>(gunner.GetComponent<EnemyState>());
        Assert.IsType<InvestigateState>(brute.GetComponent<EnemyState>());

        brute.OnAlerted(Vector3.zero, AlertLevel.Attack);
        Play.Type("wait 0.1");
        Assert.IsType<MeleeAttackState>(brute.GetComponent<EnemyState>());
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }
}
