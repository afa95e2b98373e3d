using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job of the trial level, played by keys and frames.</summary>
public class JobTests : TrialTest
{
    [Fact]
    public void IntroGivesBackControlAndCanvasAfterAbout7Seconds()
    {
        // The intro ignores the held key: after 354 frames ToEvent is still 1 and the Canvas is
        // hidden, and the 355th frame hands control back and shows the Canvas. The hero has not
        // moved by then and moves only on the following frame.
        Engine.Press("right");
        Engine.Run(354);
        Assert.Equal(1, TrialPlayerScript.ToEvent);
        Assert.False(Find("Canvas").activeSelf);
        Engine.Run(1);
        Assert.Equal(0, TrialPlayerScript.ToEvent);
        Assert.True(Find("Canvas").activeSelf);
        Assert.Equal(0f, Hero.transform.position.x);
        Engine.Run(1);
        Assert.True(Hero.transform.position.x > 0);
    }

    [Fact]
    public void ArrowKeysWalkAndTurnThePlayer()
    {
        SkipIntro();
        // Walking covers 0.06 units a frame in each direction: 50 frames right give x = 3, 10
        // frames left take it back to 2.4, and 10 frames up give y = 0.6.
        Hold("right", 50);
        Assert.Equal(3f, Hero.transform.position.x, 3);
        Assert.True(TrialPlayerScript.faceRight);
        Assert.True(Hero.animator.GetBool("WalkRight"));
        Hold("left", 10);
        Assert.Equal(2.4f, Hero.transform.position.x, 3);
        // Facing left is shown by flipping the scale's x to -1, not by a rotation.
        Assert.Equal(-1f, Hero.transform.localScale.x);
        Assert.True(TrialPlayerScript.faceLeft && !TrialPlayerScript.faceRight);
        Assert.True(Hero.animator.GetBool("WalkLeft"));
        Hold("up", 10);
        Assert.Equal(0.6f, Hero.transform.position.y, 3);
        Assert.True(TrialPlayerScript.faceUp && Hero.animator.GetBool("Up"));
        Vector3 still = Hero.transform.position;
        // With no key held the hero stays exactly where it was, so walking has no drift.
        Engine.Run(10);
        Assert.Equal(still, Hero.transform.position);
        // At armour 0 the speed halves: 50 frames right add only 1.5 units, which is 0.03 a frame
        // instead of 0.06.
        Hero.playerActualArmor = 0;
        Engine.Run(10);
        Hold("right", 50);
        Assert.Equal(still.x + 1.5f, Hero.transform.position.x, 3);
    }

    [Fact]
    public void ZShootsTheSelectedAmmunitionAndCStepsTheSelection()
    {
        SkipIntro();
        // Holding left first makes the shot fly left. Within 5 frames the bullet is more than one
        // unit left of the hero, and one shot leaves 99 in the main stock.
        Hold("left");
        Hold("z");
        GameObject bullet = Find("Bullet(Clone)");
        Assert.Equal(99, TrialPlayerScript.Munition);
        Engine.Run(5);
        Assert.True(bullet.transform.position.x < Hero.transform.position.x - 1);
        // With the main stock at 0, Z creates no Bullet clone.
        TrialPlayerScript.Munition = 0;
        Engine.Run(60);
        Hold("z");
        Assert.Equal(0, Count("Bullet(Clone)"));
        string[] slots = { "MunitionSlotA", "MunitionSlotB", "MunitionSlotC", "MunitionSlotD", "MunitionSlotE" };
        for (int n = 1; n <= 5; n++)
        {
            Hold("c");
            Engine.Run(1);
            // C steps the selection one slot at a time and wraps: the presses give 1, 2, 3, 4,
            // then 0. Each time the MunitionSelect marker sits exactly on that slot's position.
            Assert.Equal(n % 5, TrialPlayerScript.SetMunition);
            Assert.Equal(Find(slots[n % 5]).transform.position, Find("MunitionSelect").transform.position);
        }
        // Two more presses move from slot 0 to slot 2, the C ammunition.
        Hold("c");
        Hold("c");
        // MunitionC alone is not enough: BulletC must also be 1 before Z fires a BulletC, and that
        // shot takes MunitionC from 3 to 2.
        TrialPlayerScript.MunitionC = 3;
        Engine.Run(30);
        Hold("z");
        Assert.Equal(0, Count("BulletC(Clone)"));
        TrialPlayerScript.BulletC = 1;
        Engine.Run(30);
        Hold("z");
        Assert.Equal(1, Count("BulletC(Clone)"));
        Assert.Equal(2, TrialPlayerScript.MunitionC);
    }

    [Fact]
    public void BulletsHurtAndDefeatAnEnemyForExperience()
    {
        SkipIntro();
        var enemy = Get<TrialEnemy01Script>("Enemy01");
        // Starting experience is 30, so the defeat below adds 12 (30 to 42) and that is enough to
        // reach level 2.
        TrialPlayerScript.PlayerExp = 30;
        Place(-3, -8);
        Hold("z");
        Engine.Run(10);
        // The first hit takes the enemy to 10 HP and leaves one HitParticles clone. A second shot
        // 15 frames later leaves the HP at 10.
        Assert.Equal(10, enemy.actualHP);
        Assert.Equal(1, Count("HitParticles(Clone)"));
        Engine.Run(15);
        Hold("z");
        Engine.Run(10);
        Assert.Equal(10, enemy.actualHP);
        // At 2 HP one more hit destroys Enemy01 and leaves one DefeatParticles clone.
        enemy.actualHP = 2;
        Engine.Run(30);
        Hold("z");
        Engine.Run(15);
        Assert.Null(Find("Enemy01"));
        Assert.Equal(1, Count("DefeatParticles(Clone)"));
        Assert.Equal(42, TrialPlayerScript.PlayerExp);
        Assert.Equal(2, TrialPlayerScript.PlayerLevel);
    }

    [Fact]
    public void EnemiesCloseInAndShootAtTheirCooldown()
    {
        SkipIntro();
        Place(0, -5);
        Engine.Run(50);
        // After 50 frames with the hero at (0, -5), Enemy01 has reached y = -7 to one decimal
        // place.
        Assert.Equal(-7f, Find("Enemy01").transform.position.y, 1);
        Events();
        Place(28, -6);
        Engine.Run(1);
        // Near x = 28 an Enemy03 bullet appears on the first frame and is gone 123 frames later.
        // Within the 129 frames counted, its sound is heard twice.
        Assert.Equal(1, Count("Enemy03Bullet(Clone)"));
        Engine.Run(123);
        Assert.Equal(0, Count("Enemy03Bullet(Clone)"));
        Engine.Run(5);
        Assert.Equal(2, Events().Count(e => e == "sound Enemy03Bullet.projectilSound"));
        Place(98, -6);
        Engine.Run(1);
        Assert.Equal(1, Count("ProjectilE11B(Clone)"));
        Engine.Run(20);
        Assert.Equal(0, Count("ProjectilE11B(Clone)"));
        Vector3 at = Find("Enemy05A").transform.position;
        // With the hero half a unit to the right of Enemy05A, after 20 frames the enemy's x is
        // still where it was, to one decimal place.
        Place(at.x + 0.5f, at.y);
        Engine.Run(20);
        Assert.Equal(at.x, Find("Enemy05A").transform.position.x, 1);
    }

    [Fact]
    public void HitsCostHpAndArmourOnceIn3SecondsAndZeroHpEndsTheGame()
    {
        SkipIntro();
        // Armour picks one panel each frame: 70 shows the medium panel, 40 the low one, and 100
        // the full one, hiding the low one again.
        Hero.playerActualArmor = 70;
        Engine.Run(1);
        Assert.True(Find("Player.cgPlayerArmorMediumPanel").activeSelf);
        Hero.playerActualArmor = 40;
        Engine.Run(1);
        Assert.True(Find("Player.cgPlayerArmorLowPanel").activeSelf);
        Hero.playerActualArmor = 100;
        Engine.Run(1);
        Assert.True(Find("Player.cgPlayerArmorFullPanel").activeSelf && !Find("Player.cgPlayerArmorLowPanel").activeSelf);
        // An EProjectil hit costs 15 armour (100 to 85) and plays the damage sound.
        Touch("EProjectil", Hero.transform.position);
        Engine.Run(1);
        Assert.Equal(119, Hero.playerHP);
        Assert.Equal(85, Hero.playerActualArmor);
        Assert.Contains("sound Player.soundDamage", Events());
        // A second hit inside the next 151 frames leaves the HP at 119, so a recent hit shields
        // the hero for that long.
        Touch("EnemyAttack", Hero.transform.position);
        Engine.Run(151);
        Assert.Equal(119, Hero.playerHP);
        Hero.playerHP = 3;
        // An EnemyAttack hit takes 3 HP to 0 and costs 5 armour (85 to 80).
        Touch("EnemyAttack", Hero.transform.position);
        Engine.Run(1);
        Assert.Equal(0, Hero.playerHP);
        Assert.Equal(80, Hero.playerActualArmor);
        // Within 6 frames of reaching zero HP the DemoCompleted panel shows and the Canvas hides.
        // No quit has happened 140 frames later, and it has 20 frames after that.
        Engine.Run(6);
        Assert.True(Find("Player.DemoCompleted").activeSelf);
        Assert.False(Find("Canvas").activeSelf);
        Engine.Run(140);
        Assert.False(Engine.Quitting);
        Engine.Run(20);
        Assert.Contains("quit", Events());
    }

    [Theory]
    [InlineData("Enemy01", "Player.cg1Panel")]
    [InlineData("Enemy11B", "Player.cg2Panel")]
    [InlineData("Enemy03A", "Player.cg3Panel")]
    public void AtArmour75OrLessTheseEnemiesOpenTheirCgPanelFor3SecondsAndNotAgainBefore6(string enemy, string panel)
    {
        SkipIntro();
        // The hero is placed half a unit above the enemy.
        Hero.playerActualArmor = 76;
        Vector3 at = Find(enemy).transform.position;
        Place(at.x, at.y + 0.5f);
        Engine.Run(2);
        Assert.True(Find(panel).activeSelf);
        // After 142 frames the panel is still open, and by 152 frames it has closed.
        Engine.Run(140);
        Assert.True(Find(panel).activeSelf);
        Engine.Run(10);
        Assert.False(Find(panel).activeSelf);
        // Stepping away for two frames and coming straight back does not open the panel again,
        // because it stays shut for a while after closing.
        Place(at.x, at.y - 6);
        Engine.Run(2);
        at = Find(enemy).transform.position;
        Place(at.x, at.y + 0.5f);
        Engine.Run(2);
        Assert.False(Find(panel).activeSelf);
    }

    [Fact]
    public void TouchingAnOrbScores20AndRemovesIt()
    {
        SkipIntro();
        // An orb created at the hero's position is collected within 2 frames for 20 points and no
        // Orb clone is left 5 frames later.
        Object.Instantiate(Get<TrialEnemy01Script>("Enemy01").OrbePrefab, Hero.transform.position, Quaternion.identity);
        Engine.Run(2);
        Assert.Equal(20, TrialPlayerScript.Score);
        Engine.Run(5);
        Assert.Equal(0, Count("Orb(Clone)"));
    }

    [Fact]
    public void KeyBoxGivesItsKeyTellsItsLinesAndOpensItsGate()
    {
        SkipIntro();
        Place(3.3f, 0);
        // Pressing X at the key box sets keyA at once. The key panel and the first line appear
        // only after 64 frames.
        Hold("x");
        Assert.Equal(1, GameStatusTrialScript.keyA);
        var text = Get<Text>("KeyABox.zoneText");
        Engine.Run(64);
        Assert.True(Find("Player.keyAPanel").activeSelf);
        Assert.Equal("A key lies in the box.", text.text);
        // The hero cannot walk while the box's lines run: 10 frames of right leave x at 3.3.
        Hold("right", 10);
        Assert.Equal(3.3f, Hero.transform.position.x, 3);
        // A second X moves to the next line. After the last line the text is cleared, ToEvent
        // returns to 0, gate A turns green and ZoneA is switched off.
        Hold("x");
        Engine.Run(46);
        Assert.Equal("It opens gate A.", text.text);
        Engine.Run(51);
        Assert.Equal("", text.text);
        Assert.Equal(0, TrialPlayerScript.ToEvent);
        Assert.Equal(new Color(0, 1, 0.4f, 1), Get<SpriteRenderer>("GateA").color);
        Assert.False(Find("ZoneA").activeSelf);
        Events();
        // Each approach sets gate A's Unlock bool at x = 9 and clears it at x = 21. Over two
        // approaches gate A's opened sound plays once, while gate B's closed sound plays twice.
        for (int approach = 0; approach < 2; approach++)
        {
            Place(9, 0);
            Engine.Run(5);
            Assert.True(Get<Animator>("GateA").GetBool("Unlock"));
            Place(21, 0);
            Engine.Run(5);
            Assert.False(Get<Animator>("GateA").GetBool("Unlock"));
            Place(15, 0);
            Engine.Run(5);
        }
        var heard = Events();
        Assert.Equal(1, heard.Count(e => e == "sound GateA.gateOpened"));
        Assert.Equal(2, heard.Count(e => e == "sound GateB.gateClosed"));
    }

    [Fact]
    public void MunitionResourceAndRepairBoxesFillThePlayer()
    {
        SkipIntro();
        Hero.playerActualArmor = 10;
        // The box's lines are replaced so that the test can name the line it expects after a
        // second X.
        Get<TrialMunitionnCBoxScript>("MunitionCBox").lines = new[] { "Bullet C found.", "Shoot it with Z." };
        Place(52, 0);
        Hold("x");
        Assert.Equal(1, TrialPlayerScript.BulletC);
        Assert.Equal(1, GameStatusTrialScript.keyC);
        Engine.Run(45);
        Hold("x");
        Engine.Run(48);
        Assert.Equal("Shoot it with Z.", Get<Text>("MunitionCBox.zoneText").text);
        Place(58, 0);
        Hold("x");
        Engine.Run(1);
        // Each box adds a fixed amount to each stock. The first adds 10 main, 3 B, 5 C, 2 D, 1 E
        // and 10 armour. The second adds 5, 2, 3, 2, 1 and 50. The third adds 25, 3, 5, 2, 2 and
        // 20.
        Assert.Equal(new[] { 110f, 3, 5, 2, 1, 20 }, Stock());
        Place(64, 0);
        Hold("x");
        Engine.Run(1);
        Assert.Equal(new[] { 115f, 5, 8, 4, 2, 70 }, Stock());
        Place(70, 0);
        Hold("x");
        Engine.Run(1);
        Assert.Equal(new[] { 140f, 8, 13, 6, 4, 90 }, Stock());
        // The repair area at x = 76 fills armour from 90 to 100, and entering it again leaves
        // armour at 100.
        Place(76, 0);
        Engine.Run(1);
        Assert.Equal(100, Hero.playerActualArmor);
        Place(74, 0);
        Engine.Run(1);
        Place(76, 0);
        Engine.Run(1);
        Assert.Equal(100, Hero.playerActualArmor);
    }

    /// <summary>
    /// Gives the order used by the expected arrays above: the five ammunition stocks A to E, then
    /// armour.
    /// </summary>
    private float[] Stock() => new[] { TrialPlayerScript.Munition, TrialPlayerScript.MunitionB, TrialPlayerScript.MunitionC,
        TrialPlayerScript.MunitionD, TrialPlayerScript.MunitionE, Hero.playerActualArmor };

    [Theory]
    [InlineData("ZoneA", "Gate A is locked: find key A.")]
    [InlineData("ZoneB", "Gate B is locked.")]
    [InlineData("ZoneC", "Gate C is locked.")]
    [InlineData("ZoneExtra", "The extra gate.")]
    public void TextZoneTypesItsLineAndHoldsThePlayerUntilItClears(string zone, string line)
    {
        SkipIntro();
        // Entering the zone takes control at once (ToEvent 1), and the hero stays on the zone's x
        // even while right is held.
        Place(Find(zone).transform.position.x, 4);
        Engine.Run(1);
        Assert.Equal(1, TrialPlayerScript.ToEvent);
        // The line is typed one character every 3 frames after the first. For example, "Gate B is
        // locked." has 17 characters, so it is complete after 16 × 3 + 1 = 49 frames.
        Hold("right", (line.Length - 1) * 3 + 1);
        Assert.Equal(line, Get<Text>(zone + ".zoneText").text);
        Assert.Equal(Find(zone).transform.position.x, Hero.transform.position.x);
        // 26 frames after the line is complete it is cleared and control returns.
        Engine.Run(26);
        Assert.Equal("", Get<Text>(zone + ".zoneText").text);
        Assert.Equal(0, TrialPlayerScript.ToEvent);
        // Leaving and re-entering twice starts the typing again, and the full line shows after the
        // same (length − 1) × 3 frames.
        for (int entry = 0; entry < 2; entry++)
        {
            Place(Find(zone).transform.position.x, 0);
            Engine.Run(1);
            Place(Find(zone).transform.position.x, 4);
            Engine.Run(2);
        }
        Engine.Run((line.Length - 1) * 3);
        Assert.Equal(line, Get<Text>(zone + ".zoneText").text);
    }

    [Fact]
    public void Zone06CostsArmourAndSlowsThePlayerFor2Seconds()
    {
        SkipIntro();
        // Entering Zone06 costs 5 armour (100 to 95) and plays its sound.
        Place(81, 0);
        Engine.Run(1);
        Assert.Equal(95, Hero.playerActualArmor);
        Assert.Contains("sound Zone06.ZoneSound", Events());
        // While slowed the hero covers about 1.04 units in 50 frames, roughly 0.02 a frame. After
        // 50 more frames normal speed is back: 10 frames add 0.6.
        Hold("right", 50);
        Assert.Equal(82.04f, Hero.transform.position.x, 2);
        Engine.Run(50);
        Hold("right", 10);
        Assert.Equal(82.64f, Hero.transform.position.x, 2);
    }

    [Fact]
    public void SpacePausesContinueResumesAndExitQuits()
    {
        SkipIntro();
        var pause = Get<PanelPauseScript>("PanelPause");
        // Space pauses by setting timeScale to 0. Time.time then stays the same and the hero stays
        // at x = 0 however long right is held.
        Hold("space");
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.PanelPause.activeSelf);
        Assert.Contains("sound PanelPause.soundPause", Events());
        float time = Time.time;
        Hold("right", 20);
        Assert.Equal(time, Time.time);
        Assert.Equal(0f, Hero.transform.position.x);
        pause.ContinueButton();
        Engine.Run(1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.PanelPause.activeSelf);
        Assert.Equal(0, TrialPlayerScript.ToEvent);
        Hold("m");
        Assert.True(pause.OpenMapText.activeSelf && !pause.ClosedMapText.activeSelf);
        Hold("v");
        Assert.True(pause.ClosedMapText.activeSelf && !pause.OpenMapText.activeSelf);
        // While the save panel is open, Space does not open the pause panel.
        PanelSaveScript.OnSavePanel = 1;
        Hold("space");
        Assert.False(pause.PanelPause.activeSelf);
        PanelSaveScript.OnSavePanel = 0;
        Hold("space");
        // Exit sets timeScale back to 1 before quitting.
        pause.ExitGameButton();
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("quit", Events());
    }

    [Fact]
    public void PauseMenuLoadsTheMainMenu()
    {
        SkipIntro();
        Hold("space");
        // The scene load is not immediate: after 4 frames the scene objects are still there, and 2
        // frames later the load event has been heard and the scene is empty.
        Get<PanelPauseScript>("PanelPause").ToMainMenu();
        Assert.Equal(1, Time.timeScale);
        Engine.Run(4);
        Assert.NotEmpty(Engine.Objects);
        Engine.Run(2);
        Assert.Contains("load scene MainMenu", Events());
        Assert.Empty(Engine.Objects);
    }

    [Fact]
    public void SavePointPanelSavesOnceAndCloses()
    {
        SkipIntro();
        var save = Get<PanelSaveScript>("SavePoint");
        Place(87, 0);
        Hold("x");
        Assert.True(save.PanelSave.activeSelf);
        Assert.Equal(1, TrialPlayerScript.ToEvent);
        Hold("space");
        Assert.Equal(1, Time.timeScale);
        save.SaveButton();
        Engine.Run(3);
        var heard = Events();
        Assert.Equal(1, heard.Count(e => e == "log saving"));
        Assert.Contains("sound SavePoint.soundSave", heard);
        save.ContinueButton();
        Assert.False(save.PanelSave.activeSelf);
        Assert.Equal(0, TrialPlayerScript.ToEvent);
        Hold("x");
        save.ExitGameButton();
        Assert.False(save.PanelSave.activeSelf);
        Assert.Contains("quit", Events());
    }

    [Fact]
    public void MinimapOpensOnMClosesOnVAndMarkersFollowThePlayer()
    {
        SkipIntro();
        // M opens the minimap at once. After V it is still open 8 frames later, and 2 frames after
        // that it is shut and its close sound has played.
        Hold("m");
        Assert.True(Find("MiniMapCamera.miniMap").activeSelf);
        Assert.Contains("sound MiniMapCamera.soundOpen", Events());
        Hold("v");
        Engine.Run(8);
        Assert.True(Find("MiniMapCamera.miniMap").activeSelf);
        Engine.Run(2);
        Assert.False(Find("MiniMapCamera.miniMap").activeSelf);
        Assert.Contains("sound MiniMapCamera.soundClose", Events());
        Hold("right+up", 20);
        Engine.Run(1);
        Vector3 at = Hero.transform.position;
        // Both markers keep the hero's x and sit at fixed depths below the hero, 150 and 95 units,
        // with z = 0.
        Assert.Equal(new Vector3(at.x, at.y - 150, 0), Find("MiniMapMarker").transform.position);
        Assert.Equal(new Vector3(at.x, at.y - 95, 0), Find("MiniMapPlayer").transform.position);
    }

    [Fact]
    public void CameraFollows3AheadAnd1BelowWithinItsBounds()
    {
        SkipIntro();
        Hold("right", 100);
        Engine.Run(50);
        Vector3 camera = Find("MainCamera").transform.position;
        // The camera sits 3 units ahead of and 1 unit below the hero. With the hero at (150, 30)
        // it stops at its bounds, x = 100 and y = 10.
        Assert.Equal(Hero.transform.position.x + 3, camera.x, 2);
        Assert.Equal(Hero.transform.position.y - 1, camera.y, 2);
        Place(150, 30);
        Engine.Run(50);
        camera = Find("MainCamera").transform.position;
        Assert.Equal(100, camera.x, 2);
        Assert.Equal(10, camera.y, 2);
    }

    [Fact]
    public void EndTriggerHidesTheCanvasShowsTheEndAndQuits3SecondsLater()
    {
        SkipIntro();
        // Reaching the end trigger shows TrialCompleted, hides the Canvas and takes control. No
        // quit has happened after 145 more frames, and it has 10 frames after that.
        Place(97.8f, 0);
        Engine.Run(1);
        Assert.True(Find("TrialCompleted").activeSelf);
        Assert.False(Find("Canvas").activeSelf);
        Assert.Equal(1, TrialPlayerScript.ToEvent);
        Engine.Run(145);
        Assert.False(Engine.Quitting);
        Engine.Run(10);
        Assert.Contains("quit", Events());
    }

    [Fact]
    public void FrameRateParticlesAndGameStatusAreKept()
    {
        SkipIntro();
        // The target frame rate is 60 after the intro has been skipped.
        Assert.Equal(60, Application.targetFrameRate);
        Object.Instantiate(Get<TrialEnemy01Script>("Enemy01").HitParticlesPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        // A HitParticles clone lasts more than 24 frames but is gone by 27.
        Engine.Run(23);
        Assert.Equal(1, Count("HitParticles(Clone)"));
        Engine.Run(3);
        Assert.Equal(0, Count("HitParticles(Clone)"));
        // Within one frame GameStatusTrialScript holds the player's HP, main ammunition and score.
        Hero.playerHP = 100;
        TrialPlayerScript.Munition = 42;
        TrialPlayerScript.Score = 60;
        Engine.Run(1);
        Assert.Equal(100, GameStatusTrialScript.playerHP);
        Assert.Equal(42, GameStatusTrialScript.playerMunition);
        Assert.Equal(60, GameStatusTrialScript.playerScore);
    }
}
