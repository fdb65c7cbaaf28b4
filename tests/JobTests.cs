/*
 * Each test clears the shared scene with Engine.Clear, builds a Game or a small hand-made scene,
 * then drives it with Game.Run or Engine.Step, faking contacts with Touch and keys with
 * Input.held. Waits end on an exact frame, so tests check both the frame before a restart and the
 * frame of it. The high-score test writes a real PlayerPrefs file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, on the example's scene where the job is in it. The stand-in
// engine is one scene for the whole process: the tests of this one class run one at a time.
public class JobTests
{
    /// <summary>
    /// Clear empties the scene, pending waits and held keys; without it the previous test's objects
    /// and coroutines would keep running.
    /// </summary>
    private static Game NewGame()
    {
        Engine.Clear();
        return new Game();
    }

    [Fact]
    public void AutoRunStepsUpAtEachThresholdAndIsHeldAt25_5()
    {
        var game = NewGame();
        var steps = new List<(float x, float speed)>();
        // Sixty seconds in single frames, recording x and speed at each speed change.
        for (var frame = 0; frame < 60 * 60; frame++)
        {
            var speed = game.run.speed;
            game.Run(1 / 60f);
            if (game.run.speed != speed) steps.Add((game.runner.transform.position.x, game.run.speed));
        }
        Assert.Equal(11, steps.Count);
        // Change k lands within one unit past x = 50k.
        for (var k = 0; k < 11; k++) Assert.InRange(steps[k].x, k * 50, k * 50 + 1);
        // Speeds rise 10 percent each: 11, 12.1, up to about 25.94 on the tenth; the eleventh
        // lowers it to 25.5.
        for (var k = 0; k < 10; k++) Assert.Equal(10 * Math.Pow(1.1, k + 1), steps[k].speed, 0.01);
        Assert.Equal(25.5f, steps[10].speed);
    }

    [Fact]
    public void RunnerContactsTurnScoringOnAndOffAndKillRestarts()
    {
        var game = NewGame();
        game.Touch("ground");
        Assert.True(game.score.Increasing);
        game.Touch("obstacle");
        Assert.False(game.score.Increasing);
        // Six seconds take the speed through 11 to 12.1; kill sets 10 and hides the runner.
        game.Run(6);
        Assert.Equal(12.1f, game.run.speed, 0.01);
        game.Touch("kill");
        Assert.Equal(10, game.run.speed);
        Assert.False(game.runner.activeSelf);
        // Five seconds and a frame later the restart is done and the first step gives 11 again.
        game.Run(5 + 1 / 60f);
        Assert.Equal(11, game.run.speed, 0.01);
    }

    [Fact]
    public void JumpOnlyFromGroundAndLandingDecidesScoring()
    {
        var game = NewGame();
        var body = game.runner.GetComponent<Rigidbody2D>();
        game.Touch("ground");
        // From the ground, Jumping sets vertical velocity to jHeight on the next frame and stops
        // scoring.
        game.jump.Jumping();
        game.Run(1 / 60f);
        Assert.Equal(game.jump.jHeight, body.velocity.y);
        Assert.False(game.score.Increasing);
        // A second Jumping in the air leaves the zeroed velocity; an obstacle landing restores
        // Ground, but only ground contact restores scoring.
        body.velocity.y = 0;
        game.jump.Jumping();
        game.Run(1 / 60f);
        game.Touch("obstacle");
        game.Run(1 / 60f);
        Assert.Equal(0, body.velocity.y);
        Assert.True(game.jump.Ground);
        Assert.False(game.score.Increasing);
        game.Touch("ground");
        Assert.True(game.score.Increasing);
        game.jump.Jumping();
        game.Run(1 / 60f);
        Assert.Equal(game.jump.jHeight, body.velocity.y);
    }

    [Fact]
    public void ChaserIsHeldAt25AndResetCallPutsBackItsStart()
    {
        var game = NewGame();
        game.Run(60);
        Assert.Equal(25, game.chase.speed);
        game.chaser.transform.position.x = 1;
        // ResetCall puts the speed back to 10; the next frame steps it to 11.
        game.chase.ResetCall();
        Assert.Equal(10, game.chase.speed);
        game.Run(1 / 60f);
        Assert.Equal(11, game.chase.speed, 0.01);
        // Space held as Jump1 lifts the chaser off the ground; contact with the runner sets Ground
        // again.
        game.chase.Jump1 = KeyCode.Space;
        Input.held.Add(KeyCode.Space);
        game.Run(1 / 60f);
        Assert.False(game.chase.Ground);
        Input.held.Clear();
        Engine.Touch(game.chaser, game.runner);
        Assert.True(game.chase.Ground);
    }

    [Fact]
    public void ManualControlFollowsTheKeys()
    {
        // Built by hand, without Game; each key must leave the vertical velocity of 3 alone.
        Engine.Clear();
        var hero = new GameObject("Hero");
        var body = hero.AddComponent<Rigidbody2D>();
        var control = hero.AddComponent<PlayerController>();
        control.anim = hero.AddComponent<Animator>();
        control.MoveRightKey = KeyCode.RightArrow;
        control.MoveLeftAltKey = KeyCode.A;
        control.Jump1 = KeyCode.Space;
        body.velocity.y = 3;
        // Right arrow gives x velocity 10 and run, A gives -10 and run, None (no key) gives 0 and
        // idle.
        foreach (var (key, velocity, animation) in new[] { (KeyCode.RightArrow, 10, control.run), (KeyCode.A, -10, control.run), (KeyCode.None, 0, control.idle) })
        {
            Input.held.Clear();
            if (key != KeyCode.None) Input.held.Add(key);
            Engine.Step(1 / 60f);
            Assert.Equal(velocity, body.velocity.x);
            Assert.Equal(3, body.velocity.y);
            Assert.Equal(animation, control.anim.trigger);
        }
        Input.held.Add(KeyCode.Space);
        Engine.Step(1 / 60f);
        Assert.Equal(control.jumping, control.anim.trigger);
        Assert.False(control.Ground);
    }

    [Fact]
    public void HighScoreIsSavedAsShownAndLoadedAtStart()
    {
        // Deleting the file makes this game start with no saved high score.
        File.Delete(PlayerPrefs.path);
        var game = NewGame();
        game.Touch("ground");
        // Two seconds at pointsPerSec 10 show 20 in both texts, and the high score is saved.
        game.Run(2);
        Assert.Equal("Score: 20", game.score.ScoreText.text);
        Assert.Equal("HisgScore: 20", game.score.hiScore.text);
        Assert.Equal(game.score.hiCount, PlayerPrefs.GetFloat("HighScore"));
        var high = game.score.hiCount;
        // After dead, the shown score returns to 0 but the high score stays; a fresh game reads it
        // back on its first frame.
        game.score.dead();
        game.Run(1);
        Assert.Equal("Score: 0", game.score.ScoreText.text);
        Assert.Equal(high, game.score.hiCount);
        game = NewGame();
        game.Run(1 / 60f);
        Assert.Equal(high, game.score.hiCount);
    }

    [Fact]
    public void DistanceShowsTheGapToTheChaserInMetres()
    {
        var game = NewGame();
        game.Run(2);
        // Metres are units over 6, rounded: a gap of 48 units shows 8m.
        var gap = (game.runner.transform.position.x - game.chaser.transform.position.x) / 6;
        Assert.Equal(MathF.Round(gap) + "m", game.hud.distances.text);
    }

    [Fact]
    public void LevelRestartPutsEverythingBackAfterFiveSeconds()
    {
        var game = NewGame();
        game.Touch("ground");
        game.Run(6);
        var high = game.score.hiCount;
        game.Touch("kill");
        Assert.False(game.runner.activeSelf);
        Assert.False(game.chaser.activeSelf);
        Assert.False(game.score.Increasing);
        // One frame short of 5 s the runner stays hidden; the next frame restores the
        // constructor's x values.
        game.Run(5 - 1 / 60f);
        Assert.False(game.runner.activeSelf);
        game.Run(1 / 60f);
        Assert.True(game.runner.activeSelf);
        Assert.True(game.chaser.activeSelf);
        Assert.Equal(0, game.runner.transform.position.x);
        Assert.Equal(-30, game.chaser.transform.position.x);
        Assert.Equal(0, game.platforms.transform.position.x);
        Assert.Equal(20, game.obstacles.transform.position.x);
        Assert.Equal(10, game.chase.speed);
        Assert.Equal(0, game.score.scoreCount);
        Assert.Equal(high, game.score.hiCount);
    }

    [Fact]
    public void SimpleRestartPutsPlayerAndGeneratorBack()
    {
        Engine.Clear();
        var hero = new GameObject("Hero");
        hero.transform.position.x = 3;
        var generator = new GameObject("Generator");
        generator.transform.position.x = 7;
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.player = hero.AddComponent<CharacterController>();
        manager.platformGen = generator.transform;
        // One frame runs Start first; after RestartGame, frame 299 still hides the hero and frame
        // 300 restores x 3 and 7.
        Engine.Step(1 / 60f);
        hero.transform.position.x = 40;
        generator.transform.position.x = 70;
        manager.RestartGame();
        for (var frame = 1; frame < 300; frame++) Engine.Step(1 / 60f);
        Assert.False(hero.activeSelf);
        Engine.Step(1 / 60f);
        Assert.True(hero.activeSelf);
        Assert.Equal(3, hero.transform.position.x);
        Assert.Equal(7, generator.transform.position.x);
    }

    [Fact]
    public void PlatformsArePlacedAheadOneWidthAndGapApart()
    {
        var game = NewGame();
        game.Run(1);
        // First platform at 13, each next 13 further, the generator left on the last one at or
        // past the spawn point.
        var xs = Engine.scene.Where(o => o.name == "Platform").Select(o => o.transform.position.x).ToList();
        Assert.Equal(13, xs[0]);
        Assert.All(xs.Zip(xs.Skip(1)), pair => Assert.Equal(13, pair.Second - pair.First));
        Assert.Equal(xs.Last(), game.platforms.transform.position.x);
        Assert.True(xs.Last() >= game.spawnPoint.transform.position.x);
    }

    [Fact]
    public void ObstacleGapsRunFrom10To54()
    {
        var game = NewGame();
        // A generation point at float.MaxValue stays ahead, and the test expects one obstacle per
        // frame.
        game.obstacles.generatePoint = new GameObject("Far").transform;
        game.obstacles.generatePoint.position.x = float.MaxValue;
        var xs = new List<float>();
        for (var frame = 0; frame < 1000; frame++)
        {
            Engine.Step(1 / 60f);
            xs.Add(game.obstacles.transform.position.x);
        }
        // A step minus the obstacle width 2 is the gap; over 1000 random gaps both ends, 10 and
        // 54, are expected.
        var gaps = xs.Zip(xs.Skip(1), (a, b) => Math.Round(b - a - 2)).ToList();
        Assert.Equal(10, gaps.Min());
        Assert.Equal(54, gaps.Max());
        Assert.Equal(1000, game.Count("Obstacle"));
    }

    [Fact]
    public void CleanUpRemovesWhatIsLeftOfTheDestructorPoint()
    {
        var game = NewGame();
        game.Run(1 / 60f);
        // The destructor point is 60 behind the runner, near -60 after a frame: the copy at -61
        // goes, the one at -59 stays.
        var behind = UnityEngine.Object.Instantiate(game.platforms.Plat, new Vector3(-61, 0, 0), default);
        var ahead = UnityEngine.Object.Instantiate(game.platforms.Plat, new Vector3(-59, 0, 0), default);
        game.Run(1 / 60f);
        Assert.DoesNotContain(behind, Engine.scene);
        Assert.Contains(ahead, Engine.scene);
    }

    [Fact]
    public void PauseStopsMovingAndScoringUntilPressedAgain()
    {
        var game = NewGame();
        game.Touch("ground");
        game.Run(1);
        // The first Pause freezes runner, chaser and score for a second; the second resumes all
        // three.
        game.ui.Pause();
        var (x, chaserX, score) = (game.runner.transform.position.x, game.chaser.transform.position.x, game.score.scoreCount);
        game.Run(1);
        Assert.Equal(x, game.runner.transform.position.x);
        Assert.Equal(chaserX, game.chaser.transform.position.x);
        Assert.Equal(score, game.score.scoreCount);
        game.ui.Pause();
        game.Run(1);
        Assert.True(game.runner.transform.position.x > x);
        Assert.True(game.chaser.transform.position.x > chaserX);
        Assert.True(game.score.scoreCount > score);
    }

    [Fact]
    public void ContactsHideKillZoneOnKillAndJumppassOnJump()
    {
        Engine.Clear();
        var zone = new GameObject("Zone");
        zone.AddComponent<KillZone>();
        var pass = new GameObject("Pass");
        pass.AddComponent<jumppass>();
        var kill = new GameObject("Kill") { tag = "kill" };
        var jump = new GameObject("Jump") { tag = "jump" };
        // Wrong tags leave both shown; KillZone hides on kill, jumppass on jump.
        Engine.Touch(zone, jump);
        Engine.Touch(pass, kill);
        Assert.True(zone.activeSelf);
        Assert.True(pass.activeSelf);
        Engine.Touch(zone, kill);
        Engine.Touch(pass, jump);
        Assert.False(zone.activeSelf);
        Assert.False(pass.activeSelf);
    }
}
