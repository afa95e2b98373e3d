/*
 * Checks the trial scene's player and enemy rules by running the engine frame by frame after the
 * intro and asserting the fields that change. Most tests place tagged trigger boxes on the hero or
 * on an enemy. Player values are read from the hero instance and from TrialPlayerScript statics.
 * Enemy values are reached by reflection on each enemy's single MonoBehaviour, through the fields
 * actualHP, EnemyOnKnockBack and MaxHP. The base constructor gives each test a fresh scene and
 * reset statics, so every case starts from 120 HP and 100 armour.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on: damage, armour status, levels, caps and clamps.</summary>
public class RuleTests : TrialTest
{
    /// <summary>
    /// Each case gives the HP and armour one overlap takes; for example, EnemyAttack should leave
    /// 117 HP and 95 armour after one frame.
    /// </summary>
    [Theory]
    [InlineData("Enemy", 2, 1)]
    [InlineData("EnemyAttack", 3, 5)]
    [InlineData("BossEnemy", 10, 10)]
    [InlineData("BossEnemyAttack", 5, 15)]
    [InlineData("EProjectil", 1, 15)]
    [InlineData("BProjectil", 6, 15)]
    public void HitsCostHpAndArmourByKind(string tag, float hp, float armour)
    {
        SkipIntro();
        // The box sits on the hero's own position so that it overlaps the hero's collider.
        Touch(tag, Hero.transform.position);
        Engine.Run(1);
        Assert.Equal(120 - hp, Hero.playerHP);
        Assert.Equal(100 - armour, Hero.playerActualArmor);
    }

    /// <summary>
    /// The status is preset to 9 so the test shows that it is recomputed. An Enemy hit costs 1
    /// armour, so armour afterwards is 76, 75, 50 and 0, and at 0 the status stays at 9.
    /// </summary>
    [Theory]
    [InlineData(77, 0)]
    [InlineData(76, 1)]
    [InlineData(51, 2)]
    [InlineData(1, 9)]
    public void ArmourStatusFollowsItsThresholdsAndStaysAtZero(float armour, float status)
    {
        SkipIntro();
        Hero.playerActualArmor = armour;
        TrialPlayerScript.PlayerArmorStatus = 9;
        Touch("Enemy", Hero.transform.position);
        Engine.Run(1);
        Assert.Equal(status, TrialPlayerScript.PlayerArmorStatus);
    }

    /// <summary>
    /// Experience of 37 still gives level 1 while 38 gives level 2, which pins the edge of the
    /// first threshold.
    /// </summary>
    [Theory]
    [InlineData(37, 1)]
    [InlineData(38, 2)]
    [InlineData(53, 3)]
    [InlineData(69, 4)]
    [InlineData(83, 5)]
    public void LevelFollowsExperienceThresholds(float experience, float level)
    {
        SkipIntro();
        TrialPlayerScript.PlayerExp = experience;
        Engine.Run(1);
        Assert.Equal(level, TrialPlayerScript.PlayerLevel);
    }

    [Fact]
    public void ExperienceIsCappedAt999()
    {
        SkipIntro();
        TrialPlayerScript.PlayerExp = 1500;
        Engine.Run(1);
        Assert.Equal(999, TrialPlayerScript.PlayerExp);
    }

    /// <summary>
    /// One case lies above both ranges and one below: 130 and 150 fall to 120 and 100, while -5 and
    /// -3 rise to 0 and 0.
    /// </summary>
    [Theory]
    [InlineData(130, 150, 120, 100)]
    [InlineData(-5, -3, 0, 0)]
    public void HpAndArmourAreClamped(float hp, float armour, float clampedHp, float clampedArmour)
    {
        SkipIntro();
        Hero.playerHP = hp;
        Hero.playerActualArmor = armour;
        Engine.Run(1);
        Assert.Equal(clampedHp, Hero.playerHP);
        Assert.Equal(clampedArmour, Hero.playerActualArmor);
    }

    /// <summary>
    /// The last five columns give the damage for Bullet, BulletB, BulletC, BulletD and BulletE in
    /// turn; for example, Enemy02B loses 1, 3, 2, 2 and 7.
    /// </summary>
    [Theory]
    [InlineData("Enemy01", 2, 3, 5, 7, 12)]
    [InlineData("Enemy02B", 1, 3, 2, 2, 7)]
    [InlineData("Enemy03A", 1, 2, 3, 3, 9)]
    [InlineData("Enemy04A", 1, 3, 2, 5, 9)]
    [InlineData("Enemy05A", 1, 2, 5, 3, 8)]
    [InlineData("Enemy06", 1, 2, 3, 4, 9)]
    [InlineData("Enemy07", 2, 6, 5, 9, 12)]
    [InlineData("Enemy11B", 1, 3, 5, 4, 7)]
    public void EachEnemyLosesHpByBulletTag(string name, float bullet, float b, float c, float d, float e)
    {
        SkipIntro();
        GameObject enemy = Find(name);
        // Single() fails the test if the enemy carries no MonoBehaviour or more than one.
        MonoBehaviour script = enemy.Components.OfType<MonoBehaviour>().Single();
        FieldInfo hp = script.GetType().GetField("actualHP");
        FieldInfo knockBack = script.GetType().GetField("EnemyOnKnockBack");
        string[] tags = { "Bullet", "BulletB", "BulletC", "BulletD", "BulletE" };
        float[] damage = { bullet, b, c, d, e };
        for (int n = 0; n < tags.Length; n++)
        {
            // HP and knock-back are reset before each shot, so each tag's damage is measured from
            // 100 alone.
            hp.SetValue(script, 100f);
            knockBack.SetValue(script, false);
            GameObject shot = Touch(tags[n], enemy.transform.position);
            Engine.Run(1);
            Assert.Equal(100 - damage[n], (float)hp.GetValue(script));
            // The spent box is removed so it cannot overlap the enemy during the next tag's frame.
            Object.Destroy(shot);
        }
    }

    [Theory]
    [InlineData("Enemy01")]
    [InlineData("Enemy02B")]
    [InlineData("Enemy03A")]
    [InlineData("Enemy04A")]
    [InlineData("Enemy05A")]
    [InlineData("Enemy06")]
    [InlineData("Enemy07")]
    [InlineData("Enemy11B")]
    public void HittingOrDefeatingOneEnemyLeavesAnotherOfItsKindOpenToHits(string name)
    {
        SkipIntro();
        GameObject enemy = Find(name);
        // The copy sits far below the original, so a box on one cannot touch the other.
        GameObject other = Object.Instantiate(enemy, new Vector3(enemy.transform.position.x, -12, 0), Quaternion.identity);
        MonoBehaviour script = enemy.Components.OfType<MonoBehaviour>().Single();
        MonoBehaviour otherScript = other.Components.OfType<MonoBehaviour>().Single();
        FieldInfo hp = script.GetType().GetField("actualHP");
        Engine.Run(1);
        Touch("Bullet", enemy.transform.position);
        Engine.Run(1);
        Touch("Bullet", other.transform.position);
        Engine.Run(1);
        float otherHp = (float)hp.GetValue(otherScript);
        // The FieldInfo taken from the original's type also reads the copy, because the copy has
        // the same script type.
        Assert.True(otherHp < (float)script.GetType().GetField("MaxHP").GetValue(otherScript));
        Engine.Run(60);
        hp.SetValue(script, 1f);
        Touch("Bullet", enemy.transform.position);
        Engine.Run(10);
        // Find matches only the original, since the copy's name carries a (Clone) suffix.
        Assert.Null(Find(name));
        Touch("Bullet", other.transform.position);
        Engine.Run(1);
        Assert.True((float)hp.GetValue(otherScript) < otherHp);
    }

    [Theory]
    [InlineData("Enemy02B", "ProjectilE02B(Clone)")]
    [InlineData("Enemy03A", "Enemy03Bullet(Clone)")]
    [InlineData("Enemy04A", "AttackE04A(Clone)")]
    [InlineData("Enemy05A", "ProjectilE05A(Clone)")]
    [InlineData("Enemy06", "AttackE06(Clone)")]
    [InlineData("Enemy07", "AttackE07C(Clone)")]
    [InlineData("Enemy11B", "ProjectilE11B(Clone)")]
    public void OneEnemyFiringLeavesAnotherOfItsKindFreeToFire(string name, string shot)
    {
        SkipIntro();
        GameObject enemy = Find(name);
        GameObject other = Object.Instantiate(enemy, new Vector3(enemy.transform.position.x, -18, 0), Quaternion.identity);
        // The hero stands 1.5 units above each enemy to draw its attack, and each attack must add
        // exactly one more shot.
        Place(enemy.transform.position.x, enemy.transform.position.y + 1.5f);
        Engine.Run(1);
        Assert.Equal(1, Count(shot));
        Place(other.transform.position.x, other.transform.position.y + 1.5f);
        Engine.Run(1);
        Assert.Equal(2, Count(shot));
    }
}
