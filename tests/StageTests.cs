/*
 * Drives the main game scene frame by frame and checks running, jumping, shooting, enemies, items,
 * pipes, the finish flag, pause and traps. Results are read from world positions, saved progress
 * and recorded events. Stage writes the player status, stage name and life count while on the map,
 * then loads MainGameScene and runs 0.1 s so the level is live before a test acts. Host.Put
 * targets and the asserted ranges are world coordinates from the level layout, so moving level
 * objects changes these numbers. Each test ends by checking that no exception events were
 * recorded.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class StageTests
{
    /// <summary>
    /// Music and sound are forced on so that "sound ..." and "music ..." events appear; muted audio
    /// records nothing. Defaults are status 1, stage "1-1" and three lives.
    /// </summary>
    static void Stage(int status = 1, string stage = "1-1", int life = 3)
    {
        Host.Load("MapScene");
        GameSharePref.SetFirst();
        GameSharePref.SaveLife(life);
        GameSharePref.SaveStage(stage);
        GameSharePref.SavePlayerStatus(status);
        PlayerPrefs.SetInt("music_on", 1);
        PlayerPrefs.SetInt("sound_on", 1);
        Engine.Load("MainGameScene");
        Engine.Run(0.1f);
    }

    static float X(string name)
    {
        return Host.Find(name).transform.position.x;
    }

    static float Y(string name)
    {
        return Host.Find(name).transform.position.y;
    }

    /// <summary>
    /// Tracks the highest player y, counting the starting height, over seconds*60 single frames.
    /// For example, Peak(0.6f) steps 36 frames.
    /// </summary>
    static float Peak(float seconds)
    {
        float peak = Y("Player");
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame();
            peak = Math.Max(peak, Y("Player"));
        }
        return peak;
    }

    /// <summary>
    /// Counts exact matches only. Counting "scene MainGameScene" is how the tests detect a level
    /// reload.
    /// </summary>
    static int Count(string e)
    {
        return Engine.Events.Count(x => x == e);
    }

    static void NoExceptions()
    {
        Assert.DoesNotContain(Engine.Events, e => e.StartsWith("exception"));
    }

    [Fact]
    public void PlayerRunsAndJumpsByKeysAndButtons()
    {
        Stage();
        Engine.Press(KeyCode.LeftArrow);
        Engine.Run(0.5f);
        Engine.Release(KeyCode.LeftArrow);
        // Holding left for 0.5 s from the start must leave x between -4 and -1.5.
        Assert.InRange(X("Player"), -4, -1.5f);
        Engine.Run(0.2f);
        Engine.Press(KeyCode.UpArrow);
        Assert.InRange(Peak(0.6f), 2.5f, 3.6f);
        Engine.Release(KeyCode.UpArrow);
        Assert.Contains("sound jump", Engine.Events);
        float x = X("Player");
        Host.Press("btnRight");
        Engine.Run(0.3f);
        Host.Release("btnRight");
        Assert.True(X("Player") > x + 1);
        Engine.Run(0.5f);
        // The low and high jump buttons give separate peak bands, 1.8–2.1 and 2.8–3.1. Run 0.5 s
        // first so the player has landed before the next jump.
        Host.Press("btnJumpLow");
        Assert.InRange(Peak(0.8f), 1.8f, 2.1f);
        Host.Press("btnJumpHigh");
        Assert.InRange(Peak(0.6f), 2.8f, 3.1f);
        NoExceptions();
    }

    [Fact]
    public void BulletLeavesGunTipTheWayThePlayerFacesAndKillsEnemy()
    {
        // Status 3 lets the player fire. At the start the bullet appears 0.6 right of the player
        // at y 0.7, then moves right and is gone within 3.2 s.
        Stage(3, "1-2");
        Host.Press("btnFire");
        Engine.Frame();
        Host.Release("btnFire");
        Assert.Equal(0.6f, X("PlayerBullet"), 2);
        Assert.Equal(0.7f, Y("PlayerBullet"), 2);
        Engine.Run(0.2f);
        Assert.True(X("PlayerBullet") > 1.5f);
        Engine.Run(3);
        Assert.Null(Host.Find("PlayerBullet"));
        float x = X("EnemyWalk");
        Host.Put("Player", x + 2.5f, 0.5f);
        // Tapping left for one frame turns the player left, so the next bullet appears at player x
        // minus 0.6.
        Host.Press("btnLeft");
        Engine.Frame();
        Host.Release("btnLeft");
        Host.Press("btnFire");
        Engine.Frame();
        Host.Release("btnFire");
        Assert.Equal(X("Player") - 0.6f, X("PlayerBullet"), 2);
        Engine.Run(0.5f);
        Assert.Null(Host.Find("PlayerBullet"));
        // The shot kills the enemy and scores 100. The enemy object is removed within two more
        // seconds, and lives are unchanged.
        Assert.Equal(100, GameSharePref.GetScore());
        Assert.Contains("sound kick", Engine.Events);
        Engine.Run(2);
        Assert.Null(Host.Find("EnemyWalk"));
        Assert.Equal(3, GameSharePref.GetLife());
        NoExceptions();
    }

    [Fact]
    public void StompingEnemyScoresAndShowsPoints()
    {
        Stage();
        // Dropping the player from y 2 onto the enemy counts as a stomp. It scores 100, shows
        // "100" on the HUD and costs no life.
        Host.Put("Player", X("EnemyWalk"), 2);
        Engine.Run(0.3f);
        Assert.Null(Host.Find("EnemyWalk"));
        Assert.Equal(100, GameSharePref.GetScore());
        Assert.Equal("text 100", Host.Get<tk2dTextMesh>("HudText").Show());
        Assert.Contains("sound enm_die", Engine.Events);
        Assert.Equal(3, GameSharePref.GetLife());
        NoExceptions();
    }

    [Fact]
    public void TouchingEnemyShrinksBigPlayerAndCostsSmallPlayerALife()
    {
        Stage(2);
        Engine.Run(1);
        // The big player (status 2) touching an enemy drops to status 1 and gets a temporary
        // Protect object, which is gone within 2.5 s.
        Host.Put("Player", X("EnemyWalk") + 1.2f, 0.5f);
        Engine.Run(0.5f);
        Assert.Equal(1, GameSharePref.GetPlayerStatus());
        Assert.NotNull(Host.Find("Protect"));
        Engine.Run(2);
        Assert.Null(Host.Find("Protect"));
        Assert.Equal(3, GameSharePref.GetLife());
        // The small player then touching EnemyWalkRevert costs a life. The level reloads only
        // after about 1.5 more seconds, as the scene count shows going from 1 to 2.
        Host.Put("Player", X("EnemyWalkRevert") - 1.2f, 2.5f);
        Engine.Run(1);
        Assert.Equal(2, GameSharePref.GetLife());
        Assert.Contains("sound mariodie", Engine.Events);
        Assert.Equal(1, Count("scene MainGameScene"));
        Engine.Run(1.5f);
        Assert.Equal(2, Count("scene MainGameScene"));
        NoExceptions();
    }

    [Fact]
    public void FallingIntoAreaDieKillsEvenWithStarAndLastLifeResetsToMenu()
    {
        Stage(3, "1-2", 1);
        GameSharePref.SaveScore(500);
        // Protect exists after visiting x 7, so protection is active when the player drops at x
        // 55. The fall still kills.
        Host.Put("Player", 7, 0.5f);
        Engine.Run(0.2f);
        Assert.NotNull(Host.Find("Protect"));
        Host.Put("Player", 55, 1);
        Engine.Run(1.5f);
        Assert.Contains("sound mariodie", Engine.Events);
        Assert.Equal("MainGameScene", Engine.Scene);
        // With no lives left, the game goes back to the menu and resets to three lives, stage
        // "1-1", status 1 and score 0.
        Engine.Run(1.5f);
        Assert.Equal("MenuScene", Engine.Scene);
        Assert.Equal(3, GameSharePref.GetLife());
        Assert.Equal("1-1", GameSharePref.GetStage());
        Assert.Equal(1, GameSharePref.GetPlayerStatus());
        Assert.Equal(0, GameSharePref.GetScore());
        NoExceptions();
    }

    [Fact]
    public void ItemsGiveLifeStatusAndStarProtection()
    {
        Stage();
        Engine.Press(KeyCode.RightArrow);
        Engine.Run(1);
        Engine.Release(KeyCode.RightArrow);
        Engine.Run(0.3f);
        Assert.Null(Host.Find("Life"));
        Assert.Null(Host.Find("Bullet"));
        Assert.Null(Host.Find("Star"));
        Assert.Equal(4, GameSharePref.GetLife());
        Assert.Equal(2, GameSharePref.GetPlayerStatus());
        // Skip(3) drops the three events recorded before any item is reached. Then come 1up,
        // powerup twice and starman, in that order.
        Assert.Equal(new[] { "sound 1up", "sound powerup", "sound powerup", "music starman" }, Engine.Events.Skip(3));
        Host.Put("Player", X("EnemyWalk"), 0.5f);
        Engine.Run(0.1f);
        Assert.Contains("sound kick", Engine.Events);
        // Under star protection, touching the enemy kicks it and the player keeps status 2.
        Assert.Equal(2, GameSharePref.GetPlayerStatus());
        // x 20 is where the trap test loses a life. Here, moving back and forth onto it while
        // protected must not play the death sound.
        Host.Put("Player", 20, 0.5f);
        Engine.Run(2.5f);
        Host.Put("Player", 17, 0.5f);
        Engine.Run(0.1f);
        Host.Put("Player", 20, 0.5f);
        Engine.Run(0.2f);
        Assert.NotNull(Host.Find("Protect"));
        Assert.DoesNotContain("sound mariodie", Engine.Events);
        // Protection ends within 12 more seconds and the theme music resumes as the last event.
        Engine.Run(12);
        Assert.Null(Host.Find("Protect"));
        Assert.Equal("music theme", Engine.Events.Last());
        NoExceptions();
    }

    [Fact]
    public void RisenBulletItemWalksAndTurnsAtWall()
    {
        Stage();
        ItemBullet item = Host.Get<ItemBullet>("Bullet");
        Host.Put("Bullet", 68, 0.4f);
        // Action(1) starts the rise. The item must not be collectable while rising (0.5 s) and
        // must be collectable by 0.9 s.
        item.Action(1);
        Engine.Run(0.5f);
        Assert.False(item.IsEat());
        Assert.True(Y("Bullet") > 0.6f);
        Assert.Equal("sprite atlas/9", Host.Get<tk2dSprite>("Bullet").Show());
        Engine.Run(0.4f);
        Assert.True(item.IsEat());
        Engine.Run(0.5f);
        float x = X("Bullet");
        // After rising, the item walks right past x 68.3, then turns at a wall and ends more than
        // 1 unit left of that point within 2 s.
        Assert.True(x > 68.3f);
        Engine.Run(2);
        Assert.True(X("Bullet") < x - 1);
        NoExceptions();
    }

    [Fact]
    public void PipesTakePlayerUndergroundOrToTheMap()
    {
        Stage();
        // Pressing down away from a pipe must not use one.
        Host.Press("btnDown");
        Engine.Run(0.6f);
        Assert.DoesNotContain("sound pipe", Engine.Events);
        Host.Put("Player", 46, 2.5f);
        Engine.Run(0.5f);
        // The pipe at x 46 leads underground to about (85, -9.5). The camera follows to y -7, the
        // camera point turns Dark and the Background object is removed.
        Host.Press("btnDown");
        Engine.Run(1);
        Assert.Equal(85, X("Player"), 1);
        Assert.Equal(-9.5f, Y("Player"), 1);
        Assert.Equal(-7, Y("Camera"), 1);
        Assert.Equal(BgType.Dark, SmoothFollow.Instance.GetcameraPoint().bgType);
        Assert.Null(Host.Find("Background"));
        Assert.Contains("sound pipe", Engine.Events);
        Host.Put("Player", 50, 2.5f);
        Engine.Run(0.5f);
        // The pipe at x 50 saves stage "1-2" on the same frame. The scene stays MainGameScene for
        // 1.4 s, and MapScene has loaded by 1.6 s.
        Host.Press("btnDown");
        Engine.Frame();
        Assert.Equal("1-2", GameSharePref.GetStage());
        Engine.Run(1.4f);
        Assert.Equal("MainGameScene", Engine.Scene);
        Engine.Run(0.2f);
        Assert.Equal("MapScene", Engine.Scene);
        NoExceptions();
    }

    [Fact]
    public void FinishFlagWinsSavesStageAndShowsFireworks()
    {
        Stage();
        Host.Put("Player", 65, 0.5f);
        Engine.Press(KeyCode.RightArrow);
        Engine.Run(0.3f);
        // Reaching the flag at x 65 wins at once: the player object is removed and the next stage
        // is saved.
        Assert.True(GameManager.Instance.IsWin);
        Assert.Null(Host.Find("Player"));
        Assert.Equal("1-2", GameSharePref.GetStage());
        Assert.Contains("sound stage_clear", Engine.Events);
        Engine.Run(2);
        Assert.Equal(0.7f, Y("Flag"), 1);
        Engine.Run(5.3f);
        // By 7.3 s after the win, all four fireworks are playing and the sound has played four
        // times. The map loads within another 0.5 s.
        Assert.Equal(4, Count("sound firework"));
        Assert.Equal(4, Enumerable.Range(1, 4).Count(i => Host.Get<ParticleSystem>("Firework" + i).Show() == "playing"));
        Assert.Equal("MainGameScene", Engine.Scene);
        Engine.Run(0.5f);
        Assert.Equal("MapScene", Engine.Scene);
        NoExceptions();
    }

    [Fact]
    public void JumpPadLaunchesPlayer()
    {
        Stage();
        Host.Put("Player", 16, 1);
        // A player dropped onto the jump pad at x 16 must peak between 5 and 6, and the pad plays
        // its spring animation.
        Assert.InRange(Peak(1.2f), 5, 6);
        Assert.Equal("anim spring", Host.Get<tk2dSpriteAnimator>("JumpPad").Show());
        NoExceptions();
    }

    [Fact]
    public void LockPlatformFallsAndIsGone()
    {
        Stage();
        Host.Put("Player", 42, 3);
        Engine.Run(0.5f);
        // Standing on the lock platform makes it fall below y 1.8 within 0.5 s. It is removed
        // later, and the player ends on the ground at y 0.5.
        Assert.True(Y("LockPlatform") < 1.8f);
        Engine.Run(2);
        Assert.Null(Host.Find("LockPlatform"));
        Assert.Equal(0.5f, Y("Player"), 2);
        NoExceptions();
    }

    [Fact]
    public void EnemiesTurnAtWallAndLedgeAndPathEnemyWaitsInAreaStop()
    {
        Stage();
        Host.Put("Player", 29.5f, 0.5f);
        Engine.Run(4);
        // With the player at x 29.5, both walkers turn within 4 s: localScale.x of -1 shows they
        // now face the other way.
        Assert.True(X("EnemyWalk") > 12);
        Assert.Equal(-1, Host.Find("EnemyWalk").transform.localScale.x);
        Assert.True(Y("EnemyWalkRevert") > 2);
        Assert.Equal(-1, Host.Find("EnemyWalkRevert").transform.localScale.x);
        float x = X("EnemyByPath");
        Engine.Run(0.5f);
        Assert.NotEqual(x, X("EnemyByPath"));
        // At x 38 the path enemy holds still for a whole second. It moves again once the player is
        // back at 29.5.
        Host.Put("Player", 38, 0.5f);
        Engine.Frame();
        x = X("EnemyByPath");
        Engine.Run(1);
        Assert.Equal(x, X("EnemyByPath"));
        Host.Put("Player", 29.5f, 0.5f);
        Engine.Run(0.5f);
        Assert.NotEqual(x, X("EnemyByPath"));
        NoExceptions();
    }

    [Fact]
    public void PauseStopsTimeAndPanelResumesRestartsOrGoesToMenu()
    {
        Stage();
        Host.Press("btnPause");
        Engine.Frame();
        // Pause sets timeScale to 0, so a held arrow key must not move the player until Resume.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Host.Find("PauseManager"));
        Engine.Press(KeyCode.RightArrow);
        Engine.Run(0.5f);
        Assert.Equal(0, X("Player"), 2);
        Host.Press("btnResume");
        Engine.Run(0.5f);
        Engine.Release(KeyCode.RightArrow);
        Assert.Null(Host.Find("PauseManager"));
        Assert.True(X("Player") > 1);
        Host.Press("btnPause");
        Engine.Frame();
        Host.Press("btnRestart");
        Engine.Frame();
        // Restart reloads the level, giving a second "scene MainGameScene" event, and the player
        // can move again.
        Assert.Equal(2, Count("scene MainGameScene"));
        Engine.Frame();
        Host.Press("btnRight");
        Engine.Run(0.5f);
        Assert.True(X("Player") > 1);
        Host.Press("btnPause");
        Engine.Frame();
        Host.Press("btnMenu");
        Engine.Frame();
        Assert.Equal("MenuScene", Engine.Scene);
        NoExceptions();
    }

    [Fact]
    public void TrapMirrorsAndRestoresAndKillsSmallPlayer()
    {
        Stage();
        TrapFire trap = Host.Get<TrapFire>("Trap");
        // FlipFaceY toggles localScale.y between -1 and 1, so two calls restore the original.
        trap.FlipFaceY();
        Assert.Equal(-1, trap.transform.localScale.y);
        trap.FlipFaceY();
        Assert.Equal(1, trap.transform.localScale.y);
        Host.Put("Player", 20, 0.5f);
        Engine.Run(0.2f);
        // The small player at x 20 touches the trap and loses one life, going from 3 to 2.
        Assert.Equal(2, GameSharePref.GetLife());
        NoExceptions();
    }
}
