using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scripts and the engine stand-in keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Tests drive the game as the example does: its scene builders and typed commands.
public class GameTests
{
    public GameTests()
    {
        // Each test starts the program afresh, without the AudioManager an earlier test kept.
        if (AudioManager.instance != null)
        {
            // Destroy takes it out of the scene list at once, so the Menu built below has only its
            // own AudioManager.
            Object.Destroy(AudioManager.instance.gameObject);
        }
        AudioManager.instance = null;
        // Three matches the three balls and three enemies that Build makes for every level.
        Enemy.counter = 3;
        Enemy.EnemiesAlive = 3;
        Ball.outOfBalls = false;
        Application.quitRequested = false;
        Player.Start();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Run(command);
        }
    }

    static bool Shown(string name)
    {
        // True only for an active GameObject still in the scene, since Player.Find skips the
        // others.
        return Player.Find(name) != null;
    }

    static bool Hidden(string name)
    {
        // The object must exist and have a Renderer, or this throws; it checks visibility of an
        // active object.
        return !Player.Find(name).GetComponent<Renderer>().enabled;
    }

    static bool Playing(string sound)
    {
        // Single throws unless exactly one sound has that exact name.
        return AudioManager.instance.sounds.Single(s => s.name == sound).source.isPlaying;
    }

    static void Shoot()
    {
        // Grabs the first enabled ball, pulls it to (1, 0) and lets go; 2.2 s covers the 2.16 s by
        // which the next ball is shown.
        Run("drag 1 0", "release", "wait 2.2");
    }

    [Fact]
    public void MenuOpensWithInstructionsHiddenAndMenuMusic()
    {
        Assert.Equal("Menu", Player.scene);
        // Instrucciones is found only while active, so it must start inactive.
        Assert.True(!Shown("Instrucciones") && Playing("Menu"));
    }

    [Fact]
    public void InstructionsPanelOpensAndCloses()
    {
        Run("click ActivarPanel");
        Assert.True(Shown("Instrucciones"));
        Run("click DesactivarPanel");
        Assert.False(Shown("Instrucciones"));
    }

    [Fact]
    public void PlayLoadsLevelOneWithTheme()
    {
        Run("click PlayGame");
        Assert.Equal("Level_1", Player.scene);
        Assert.True(!Playing("Menu") && Playing("Theme"));
    }

    [Fact]
    public void LevelOpensWithPanelsHiddenAndBallShownAfterSpawn()
    {
        Run("click PlayGame");
        Assert.False(Shown("PausePanel") || Shown("WinPanel") || Shown("LosePanel"));
        // The ball's renderer is still off after 1.4 s and on 0.2 s later.
        Run("wait 1.4");
        Assert.True(Hidden("Ball1"));
        Run("wait 0.2");
        Assert.False(Hidden("Ball1"));
    }

    [Fact]
    public void AimFollowsPointerWithinRadiusAndIsHeldBeyondIt()
    {
        Run("click PlayGame", "drag 3 0");
        Rigidbody2D ball = Player.Find("Ball1").GetComponent<Rigidbody2D>();
        // A pointer at distance 3 from the hook at the origin holds the ball at 1.5 in the same
        // direction; (0.5, 0.2) lies inside that radius and is followed exactly.
        Assert.Equal((1.5f, 0f), (ball.position.x, ball.position.y));
        Run("drag 0.5 0.2");
        Assert.Equal((0.5f, 0.2f), (ball.position.x, ball.position.y));
    }

    [Fact]
    public void ShotLetsGoThenPutsOutNextBallAndCountsEveryShot()
    {
        // At 0.1 s after release the ball still moves and its joint is on; by 2.1 s both are off
        // with Ball2 not yet active, and Ball2 shows by 2.16 s. Each shot takes one from
        // Enemy.counter: 3, 2, then 0 after the third.
        Run("click PlayGame", "drag 1 0", "release", "wait 0.1");
        Ball ball = Player.Find("Ball1").GetComponent<Ball>();
        Assert.True(ball.enabled && ball.GetComponent<SpringJoint2D>().enabled);
        Run("wait 2");
        Assert.False(ball.enabled || ball.GetComponent<SpringJoint2D>().enabled || Shown("Ball2"));
        Run("wait 0.06");
        Assert.True(Shown("Ball2") && Enemy.counter == 2);
        Shoot();
        Shoot();
        Assert.Equal(0, Enemy.counter);
    }

    [Fact]
    public void StructureHitFastOrByBallIsRemovedLaterAndSlowTouchLeavesIt()
    {
        // A ball at 0.5 and an enemy at 1.5 remove their wood, an enemy at 1 does not; removal
        // lands between 2.9 and 3.1 s, while Choque plays at once.
        Run("click PlayGame", "hit Ball1 Wood3 0.5", "hit Enemy1 Wood2 1.5", "hit Enemy2 Wood1 1");
        Assert.True(Playing("Choque"));
        Run("wait 2.9");
        Assert.True(Shown("Wood1") && Shown("Wood2") && Shown("Wood3"));
        Run("wait 0.2");
        Assert.False(Shown("Wood2") || Shown("Wood3"));
        Assert.True(Shown("Wood1") && Shown("Enemy1") && Shown("Enemy2"));
    }

    [Fact]
    public void EnemyKilledByBallOrFastHitShowsStarsAndEffectAndSlowHitLeavesIt()
    {
        // A ball kills at speed 0: Enemy1 goes, Star1 shows, a Poof clone appears with EnemyDeath
        // and leaves between 1.4 and 1.6 s. Wood at 5 kills Enemy2 and shows Star2; wood at 3
        // leaves Enemy3 and Star3 hidden, until a ball at 2 kills it.
        Run("click PlayGame", "hit Ball1 Enemy1 0");
        Assert.False(Shown("Enemy1") || Hidden("Star1"));
        Assert.True(Shown("Poof(Clone)") && Playing("EnemyDeath") && Hidden("Star2"));
        Run("wait 1.4");
        Assert.True(Shown("Poof(Clone)"));
        Run("wait 0.2");
        Assert.False(Shown("Poof(Clone)"));
        Run("hit Wood1 Enemy2 5", "hit Wood2 Enemy3 3");
        Assert.False(Hidden("Star2"));
        Assert.True(Shown("Enemy3") && Hidden("Star3"));
        Run("hit Ball1 Enemy3 2");
        Assert.False(Shown("Enemy3") || Hidden("Star3"));
    }

    [Fact]
    public void AllEnemiesDeadShowsWinPanelThreeSecondsLater()
    {
        Run("click PlayGame", "hit Ball1 Enemy1 0", "hit Ball1 Enemy2 0", "hit Ball1 Enemy3 0", "wait 2.9");
        // At 2.9 s after the third kill nothing has changed yet; by 3.1 s the win panel and
        // LevelComplete are on and Theme is off.
        Assert.False(Shown("WinPanel") || !Playing("Theme"));
        Run("wait 0.2");
        Assert.True(Shown("WinPanel") && Playing("LevelComplete") && !Playing("Theme"));
    }

    [Fact]
    public void LastShotWithEnemyLeftShowsLosePanelThreeSecondsLater()
    {
        Run("click PlayGame");
        Shoot();
        Shoot();
        Shoot();
        // The lose panel is still absent 2.8 s after the third shot's 2.2 s wait and shows by 3.1
        // s.
        Run("wait 2.8");
        Assert.False(Shown("LosePanel"));
        Run("wait 0.3");
        Assert.True(Shown("LosePanel") && Playing("LevelFailed") && !Playing("Theme"));
    }

    [Fact]
    public void LastShotAfterEveryEnemyIsDeadDoesNotLose()
    {
        // All three enemies die while the first ball is out, so the remaining shots and 3.5 s
        // later still give no loss and outOfBalls stays false.
        Run("click PlayGame", "drag 1 0", "release", "hit Ball1 Enemy1 0", "hit Ball1 Enemy2 0", "hit Ball1 Enemy3 0", "wait 2.2");
        Shoot();
        Shoot();
        Run("wait 3.5");
        Assert.False(Shown("LosePanel") || Ball.outOfBalls);
    }

    [Fact]
    public void PausePanelSwapsWithPauseButton()
    {
        // The pause button opens the panel with ActivatePanel and closes it with DesactivarPanel,
        // and each hides or shows PauseButton in turn.
        Run("click PlayGame", "click ActivatePanel");
        Assert.True(Shown("PausePanel") && !Shown("PauseButton"));
        Run("click DesactivarPanel");
        Assert.True(!Shown("PausePanel") && Shown("PauseButton"));
    }

    [Theory]
    [InlineData("ReloadLevelOne", "Level_1", null)]
    [InlineData("ReloadLevelTwo", "Level_2", null)]
    [InlineData("ReloadLevelThree", "Level_3", null)]
    [InlineData("ReloadLose", "Level_1", "LevelFailed")]
    [InlineData("ReloadLose_Lvl_Two", "Level_2", "LevelFailed")]
    [InlineData("ReloadLose_Lvl_Three", "Level_3", "LevelFailed")]
    [InlineData("ReloadWin", "Level_1", "LevelComplete")]
    [InlineData("ReloadWin_Lvl_Two", "Level_2", "LevelComplete")]
    [InlineData("ReloadWin_Lvl_Three", "Level_3", "LevelComplete")]
    [InlineData("LevelTwo", "Level_2", "LevelComplete")]
    [InlineData("LevelThree", "Level_3", "LevelComplete")]
    public void LevelButtonLoadsLevelWithCountsResetAndTheme(string method, string scene, string paused)
    {
        // Before the click one enemy is dead, one shot is spent, Theme is paused and both result
        // sounds play; paused names the one sound the button must stop, and null keeps both
        // playing.
        Run("click PlayGame", "hit Ball1 Enemy1 0", "drag 1 0", "release", "wait 2.2");
        AudioManager.instance.Pause("Theme");
        AudioManager.instance.Play("LevelFailed");
        AudioManager.instance.Play("LevelComplete");
        Run("click " + method);
        Assert.Equal(scene, Player.scene);
        Assert.Equal((3, 3), (Enemy.counter, Enemy.EnemiesAlive));
        Assert.True(Playing("Theme"));
        Assert.Equal(paused != "LevelFailed", Playing("LevelFailed"));
        Assert.Equal(paused != "LevelComplete", Playing("LevelComplete"));
    }

    [Fact]
    public void HomeLoadsMenuKeepingTheFirstAudioManager()
    {
        // The Menu's first AudioManager; after Home it must be the only one, although Build made
        // another for the new Menu.
        AudioManager first = AudioManager.instance;
        Run("click PlayGame", "hit Ball1 Enemy1 0");
        first.Play("LevelFailed");
        first.Play("LevelComplete");
        Run("click Home");
        Assert.Equal("Menu", Player.scene);
        Assert.Equal(3, Enemy.EnemiesAlive);
        Assert.Same(first, Object.FindObjectsOfType<AudioManager>().Single());
        Assert.True(Playing("Menu") && !Playing("Theme") && !Playing("LevelFailed") && !Playing("LevelComplete"));
    }

    [Fact]
    public void QuitEndsTheProgramFromMenuOrLevel()
    {
        // QuitGame from the menu stops Main before it reads "click PlayGame", so the scene stays
        // Menu; output is discarded.
        Console.SetIn(new StringReader("click QuitGame\nclick PlayGame\n"));
        Console.SetOut(new StringWriter());
        Player.Main();
        Assert.Equal("Menu", Player.scene);
        Application.quitRequested = false;
        Run("click PlayGame", "click QuitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SoundsActByExactNameAndUnknownNameWarns()
    {
        StringWriter warnings = new StringWriter();
        Console.SetError(warnings);
        // Names match exactly: "theme" finds nothing, warns on standard error and starts no sound.
        AudioManager.instance.Play("theme");
        Assert.Equal("Sound: theme not found!", warnings.ToString().Trim());
        Assert.False(Playing("Theme"));
        AudioManager.instance.Play("Theme");
        AudioManager.instance.Pause("Menu");
        Assert.True(Playing("Theme") && !Playing("Menu"));
    }
}
