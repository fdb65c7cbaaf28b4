// The start: builds the game's scene in code, as the Unity scene would, and runs it on the stand-in
// engine from typed commands. The inspector values are this example's own.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    public Game()
    {
        // Make adds each object to the scene at the given x; the chaser starts 30 units behind the
        // runner, where the restart test expects it back.
        runner = Make("Player", 0);
        chaser = Make("Enemy", -30);
        runner.AddComponent<Rigidbody2D>();
        chaser.AddComponent<Rigidbody2D>();
        // Both points start CameraReach (60) from x 0; Run moves them with the runner each frame.
        spawnPoint = Make("GenerationPoint", CameraReach);
        destructorPoint = Make("DestructorPoint", -CameraReach);
        score = Make("Score", 0).AddComponent<Score>();
        score.ScoreText = Make("ScoreText", 0).AddComponent<Text>();
        score.hiScore = Make("HighScoreText", 0).AddComponent<Text>();
        score.pointsPerSec = 10;
        hud = Make("Distance", 0).AddComponent<distance>();
        hud.player = runner.transform;
        hud.enemy = chaser.transform;
        hud.distances = Make("DistanceText", 0).AddComponent<Text>();
        ui = Make("UIManager", 0).AddComponent<UIManager>();
        platforms = Make("PlatformGenerator", 0).AddComponent<Platformgen>();
        // Width 12 plus distancebet 1 gives the spacing the platform test expects: first platform
        // at x 13, then one every 13.
        platforms.Plat = Prefab("Platform", 12);
        platforms.generatePoint = spawnPoint.transform;
        platforms.distancebet = 1;
        // The obstacle generator starts at x 20; the gap test subtracts the obstacle width 2 from
        // each of its steps.
        obstacles = Make("ObstacleGenerator", 20).AddComponent<obgen>();
        obstacles.Plat = Prefab("Obstacle", 2);
        obstacles.generatePoint = spawnPoint.transform;
        manage = Make("GameManage", 0).AddComponent<GameManage>();
        run = runner.AddComponent<player>();
        // The auto-run test expects a speed step within one unit of every 50 units covered.
        run.distSpeed = 50;
        run.Script = manage;
        run.Scores = score;
        jump = runner.AddComponent<PlayerJump>();
        jump.anim = runner.AddComponent<Animator>();
        jump.Scores = score;
        chase = chaser.AddComponent<NpcRunner>();
        chase.anim = chaser.AddComponent<Animator>();
        chase.distSpeed = 50;
        // The restart test expects runner, chaser and both generators back at their starting x
        // through these references.
        manage.platformGen = platforms.transform;
        manage.sky = Make("Sky", 0).transform;
        manage.brick = Make("Brick", 0).transform;
        manage.obstacle = obstacles.transform;
        manage.enemy = chaser.transform;
        manage.player = runner.transform;
        manage.Script = chase;
        manage.Scores = score;
        // One object for each tag Main accepts, so Touch finds a contact partner for each.
        foreach (var tag in new[] { "ground", "obstacle", "kill" }) Make(tag, 0).tag = tag;
    }

    /// <summary>
    /// Frames of 1/60 s; the generation and destructor points ride ahead of and behind the runner,
    /// as the camera carries them.
    /// </summary>
    public void Run(float seconds)
    {
        // Rounded frame count: run 0.5 gives 30 frames, run 1/60 one, run 0.005 none.
        for (var frame = 0; frame < Math.Round(seconds * 60); frame++)
        {
            // Set before Step, which moves bodies before Update, so this frame's Update sees
            // points placed from the runner's x before this frame's move.
            spawnPoint.transform.position.x = runner.transform.position.x + CameraReach;
            destructorPoint.transform.position.x = runner.transform.position.x - CameraReach;
            Engine.Step(1 / 60f);
        }
    }

    /// <summary>
    /// The runner touches the scene's object with that tag.
    /// </summary>
    public void Touch(string tag)
    {
        // First takes the earliest object with the tag in scene order and throws if there is none.
        Engine.Touch(runner, Engine.scene.First(o => o.tag == tag));
    }

    public int Count(string name)
    {
        // Instantiate copies keep the prefab's name and are counted; prefabs, kept out of the
        // scene, are not.
        return Engine.scene.Count(o => o.name == name);
    }

    private static GameObject Make(string name, float x)
    {
        var made = new GameObject(name);
        made.transform.position.x = x;
        return made;
    }

    /// <summary>
    /// Kept out of the scene, the prefab is never updated; Instantiate copies its collider width
    /// and PlatformDestroyer with their field values.
    /// </summary>
    private static GameObject Prefab(string name, float width)
    {
        var prefab = Engine.Prefab(name);
        prefab.AddComponent<BoxCollider2D>().size.x = width;
        prefab.AddComponent<PlatformDestroyer>();
        return prefab;
    }

    public static void Main()
    {
        var game = new Game();
        // A zero-length frame runs every Start before the first command, with game time still 0.
        Engine.Step(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "run" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                game.Run(seconds);
            else if (line == "jump") game.jump.Jumping();
            else if (line == "pause") game.ui.Pause();
            else if (words.Length == 2 && words[0] == "touch" && new[] { "ground", "obstacle", "kill" }.Contains(words[1]))
                game.Touch(words[1]);
            else
            {
                // Anything else prints usage and no status line.
                Console.WriteLine("usage: run SECONDS | jump | pause | touch ground|obstacle|kill");
                continue;
            }
            Console.WriteLine(FormattableString.Invariant(
                $"t={Time.time:0.00} runner x={game.runner.transform.position.x:0.0} speed={game.run.speed:0.00} chaser x={game.chaser.transform.position.x:0.0} speed={game.chase.speed:0.00} | {game.score.ScoreText.text} {game.score.hiScore.text} {game.hud.distances.text} | platforms {game.Count("Platform")} obstacles {game.Count("Obstacle")}"));
        }
    }

    private const float CameraReach = 60;

    public readonly GameObject runner, chaser, spawnPoint, destructorPoint;

    public readonly player run;

    public readonly PlayerJump jump;

    public readonly NpcRunner chase;

    public readonly Score score;

    public readonly distance hud;

    public readonly UIManager ui;

    public readonly Platformgen platforms;

    public readonly obgen obstacles;

    public readonly GameManage manage;
}
