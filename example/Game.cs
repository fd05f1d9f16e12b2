// The host's part, which the Unity editor and player do for the real game: builds the scenes and
// plays them frame by frame from typed input, printing what a player would see.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Places a new object at (x, y, z) with the given tag; only a positive radius adds a sphere
    /// Collider, so an object made without one can never touch or be touched.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged", float radius = 0)
    {
        var g = new GameObject(name) { tag = tag, transform = { position = new Vector3(x, y, z) } };
        if (radius > 0) g.AddComponent<Collider>().radius = radius;
        return g;
    }

    //the build settings and the resource, as the editor holds them
    public static void Build()
    {
        Resources.assets["projectile"] = Make("projectile", 0, 0, 0, "projectile", 0.5f);
        // Each scene is stored as a function, so every load builds its objects afresh; the menu
        // scene holds one object carrying MainMenu.
        SceneManager.buildSettings["_Scenes/MainMenu"] = () => new[] { Make("Main Menu", 0, 0, 0).AddComponent<MainMenu>().gameObject };
        SceneManager.buildSettings["_Scenes/GameScene"] = GameScene;
    }

    /// <summary>
    /// The player carries its own controllers, the health bar, indicator and camera each get a
    /// reference to the player, and the projectile controller gets the indicator as its dropper.
    /// </summary>
    static GameObject[] GameScene()
    {
        var player = Make("Player", 0, 0.5f, 0, "Player", 0.5f);
        player.AddComponent<Rigidbody>();
        var healthBar = Make("HealthBar", 0, 2, 0);
        var controller = player.AddComponent<PlayerController>();
        (controller.speed, controller.HealthText) = (10, healthBar.AddComponent<Text>());
        healthBar.AddComponent<HealthBarController>().player = player;
        var indicator = Make("Indicator", 0, 0.5f, 2);
        indicator.AddComponent<IndicatorController>().player = player;
        var projectiles = player.AddComponent<ProjectileController>();
        (projectiles.player, projectiles.dropper) = (player, indicator);
        var camera = Make("Main Camera", 0, 10, -10);
        camera.AddComponent<CameraController>().player = player;
        var score = Make("Score", 0, 0, 0);
        score.AddComponent<NumberController>().ScoreText = score.AddComponent<Text>();

        // The enemy template is created here but only its spawner is returned, so the template
        // never enters play and is only copied from.
        GameObject Spawner(string tag, float radius, float speed, float spawnTime, float spawnBreak)
        {
            var enemy = Make(tag, 0, 0, 0, tag, radius);
            enemy.AddComponent<Rigidbody>();
            var chase = enemy.AddComponent<EnemyController>();
            (chase.player, chase.speed) = (player, speed);
            var spawn = Make("Spawner", 0, 0, 0).AddComponent<TimedSpawn>();
            (spawn.spawnObj, spawn.spawnTime, spawn.spawnBreak) = (enemy, spawnTime, spawnBreak);
            return spawn.gameObject;
        }
        return new[] { player, camera, healthBar, indicator, score, Spawner("Enemy", 0.5f, 3, 2, 3), Spawner("EnemyLarge", 1, 2, 5, 7) };
    }

    /// <summary>
    /// StartsWith counts both Enemy and EnemyLarge, and inactive objects are left out because an
    /// enemy that is hit or touches the player is deactivated.
    /// </summary>
    static string State()
    {
        var state = $"t={Time.time:F2} {Engine.scene}";
        foreach (var g in Engine.play.Where(g => g.name is "Player" or "Main Camera" or "HealthBar" or "Indicator"))
            state += $" | {g.name} ({g.transform.position.x:F2}, {g.transform.position.y:F2}, {g.transform.position.z:F2})";
        foreach (var text in Engine.play.Select(g => g.GetComponent<Text>()).Where(t => t != null))
            state += $" | {text.gameObject.name} text {text.text}";
        return state + $" | enemies {Engine.play.Count(g => g.activeSelf && g.tag.StartsWith("Enemy"))} | timeScale {Time.timeScale}";
    }

    static void Main()
    {
        Build();
        // LoadScene only marks the scene to load; the following Frame builds it and runs each
        // Start, so the first state line already shows the menu.
        SceneManager.LoadScene("_Scenes/MainMenu");
        Engine.Frame();
        Console.WriteLine(State());
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null; Console.WriteLine(State()))
        {
            var words = line.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            // A leading number is a frame count, so "30 d w" holds D and W for 30 frames; without
            // one, the words run for a single frame.
            if (words.Count > 0 && int.TryParse(words[0], out int frames)) words.RemoveAt(0);
            else frames = 1;
            // Keys are held only for this line's frames; a key named on two lines in a row stays
            // held across both, so GetKeyDown does not fire again on the second line.
            Input.held.Clear();
            var menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
            foreach (var word in words)
                if (word == "play") menu?.PlayGame();
                else if (word == "quit") menu?.QuitGame();
                else if (Enum.GetNames<KeyCode>().FirstOrDefault(n => n.ToLowerInvariant() == word) is string key) Input.held.Add(Enum.Parse<KeyCode>(key));
                else Console.Error.WriteLine($"unknown word: {word}");
            for (int i = 0; i < frames && !Application.quitting; i++) Engine.Frame();
        }
    }
}
