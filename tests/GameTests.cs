using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

//one class, so that the tests share the stand-in's static state one after another
public class GameTests
{
    public GameTests()
    {
        Game.Build();
        Time.timeScale = 1;
        Application.quitting = false;
        SceneManager.LoadScene("_Scenes/GameScene");
        Run(1);
    }

    static void Run(int frames, params KeyCode[] keys)
    {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    static GameObject Find(string name) => Engine.play.First(g => g.name == name);
    static Vector3 Offset(string name) => Find(name).transform.position - Find("Player").transform.position;
    static string Health => Object.FindObjectOfType<PlayerController>().HealthText.text;
    static string Score => Object.FindObjectOfType<NumberController>().ScoreText.text;
    static TimedSpawn Spawner(int i) => Engine.play.Where(g => g.name == "Spawner").ElementAt(i).GetComponent<TimedSpawn>();
    static GameObject Spawn(int spawner, Vector3 at) => Object.Instantiate(Spawner(spawner).spawnObj, at, Quaternion.identity);

    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f);

    [Fact]
    public void MenuPlayLoadsTheGameSceneAndQuitQuits()
    {
        SceneManager.LoadScene("_Scenes/MainMenu");
        Run(1);
        var menu = Object.FindObjectOfType<MainMenu>();
        menu.PlayGame();
        // 110 frames are about 2.2 s of the new scene, past the first small enemy's spawn but
        // short of any other.
        Run(110);
        Assert.Equal("_Scenes/GameScene", Engine.scene);
        Assert.Equal("100", Health);
        Assert.Single(Engine.play, g => g.CompareTag("Enemy"));
        menu.QuitGame();
        Assert.True(Application.quitting);
    }

    [Theory]
    [InlineData(KeyCode.D, 5.1f)]
    [InlineData(KeyCode.LeftShift, 10.2f)]
    public void ForcePushesThePlayerAndLeftShiftDoublesIt(KeyCode key, float x)
    {
        //as though it had rolled a quarter turn
        Find("Player").transform.rotation = Quaternion.AngleAxis(90, new Vector3(0, 0, 1));
        // Force 10 each 0.02 s step gives velocity 0.2n after n steps, so x after 50 steps is
        // 0.0004 × 10 × (1 + … + 50) = 5.1; LeftShift's doubled force gives 10.2.
        Run(50, KeyCode.D, key);
        Near(new Vector3(x, 0.5f, 0), Find("Player").transform.position);
        Assert.Equal(new Vector3(1, 0, 0), Object.FindObjectOfType<PlayerController>().GetPlayerMovement());
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Run(1, KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        // While paused, FixedUpdate and physics are skipped, so holding A leaves the player where
        // it started.
        Run(10, KeyCode.A);
        Assert.Equal(new Vector3(0, 0.5f, 0), Find("Player").transform.position);
        Run(1, KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RightShiftQuits()
    {
        Run(1, KeyCode.RightShift);
        Assert.True(Application.quitting);
    }

    [Theory]
    [InlineData("Main Camera", 9.5f, -10)]
    [InlineData("HealthBar", 1.5f, 0)]
    [InlineData("Indicator", 0, 2)]
    public void FollowsThePlayerAtItsStartingOffset(string name, float y, float z)
    {
        // Each offset equals the starting one; for example, the camera at (0, 10, -10) less the
        // player at (0, 0.5, 0) gives (0, 9.5, -10).
        Run(50, KeyCode.D, KeyCode.W);
        Near(new Vector3(0, y, z), Offset(name));
    }

    [Fact]
    public void MouseButtonsSwingTheIndicatorOppositeWays()
    {
        // The indicator starts 2 ahead on z; 25 frames of Mouse1 turn it 60° toward +x, to (2 sin
        // 60°, 0, 2 cos 60°) ≈ (1.73, 0, 1), and 50 frames of Mouse0 then turn it 120° back.
        Run(25, KeyCode.Mouse1);
        Near(new Vector3(1.73f, 0, 1), Offset("Indicator"));
        Run(50, KeyCode.Mouse0);
        Near(new Vector3(-1.73f, 0, 1), Offset("Indicator"));
    }

    [Fact]
    public void SpaceDropsAProjectileAtTheDropperGoneASecondLater()
    {
        Run(1, KeyCode.Space);
        var projectile = Assert.Single(Engine.play, g => g.CompareTag("projectile"));
        Near(Find("Indicator").transform.position, projectile.transform.position);
        Run(45);
        Assert.Contains(projectile, Engine.play);
        Run(10);
        Assert.DoesNotContain(projectile, Engine.play);
        Run(1, KeyCode.Space);
        Assert.Single(Engine.play, g => g.CompareTag("projectile"));
    }

    [Fact]
    public void EnemiesMoveTowardThePlayerAtTheirSpeed()
    {
        // The large enemy's speed of 2 over 10 frames of 0.02 s closes 0.4, taking it from z 10 to
        // 9.6.
        var enemy = Spawn(1, new Vector3(0, 0.5f, 10));
        Run(10);
        Near(new Vector3(0, 0.5f, 9.6f), enemy.transform.position);
    }

    [Theory]
    [InlineData(0, 10)]
    [InlineData(1, 25)]
    public void AnEnemyHitByAProjectileIsRemovedAndScores(int spawner, int points)
    {
        var enemy = Spawn(spawner, Find("Indicator").transform.position);
        Run(3, KeyCode.Space);
        Assert.False(enemy.activeSelf);
        Assert.Equal(points.ToString(), Score);
    }

    [Theory]
    [InlineData(0, "95")]
    [InlineData(1, "90")]
    public void AnEnemyTouchingThePlayerIsRemovedAndTakesHealth(int spawner, string health)
    {
        // A distance of 0.9 from the player is under both radius sums, 0.5 + 0.5 and 0.5 + 1, so
        // either size touches on the first frame.
        var enemy = Spawn(spawner, new Vector3(0, 0.5f, 0.9f));
        Run(1);
        Assert.False(enemy.activeSelf);
        Assert.Equal(health, Health);
    }

    [Fact]
    public void HealthAtZeroEndsTheGameOnceAndReloadsIt()
    {
        var player = Find("Player");
        // Eleven large enemies at 10 each together overshoot 100 health, yet End Game must be
        // logged only once, and the reloaded scene must start at 100 health and score 0 despite
        // the score of 40.
        for (int i = 0; i < 11; i++) Spawn(1, player.transform.position);
        NumberController.ScoreValue = 40;
        var output = Console.Out;
        var log = new System.IO.StringWriter();
        Console.SetOut(log);
        Run(2);
        Console.SetOut(output);
        Assert.Single(log.ToString().Split('\n'), "End Game");
        Assert.NotSame(player, Find("Player"));
        Assert.Equal("100", Health);
        Assert.Equal("0", Score);
    }

    [Fact]
    public void SpawnersCopyTheirEnemyOnTimeAroundThemUntilStopped()
    {
        // After 96 frames the scene is 1.92 s old, just before the small spawner's first enemy,
        // which arrives within the next 10 frames.
        Run(95);
        Assert.DoesNotContain(Engine.play, g => g.CompareTag("Enemy"));
        Run(10);
        Assert.Single(Engine.play, g => g.CompareTag("Enemy"));
        Spawner(0).stopSpawning = true;
        Run(140);
        Assert.Single(Engine.play, g => g.CompareTag("Enemy"));
        Run(310);
        Assert.Equal(2, Engine.play.Count(g => g.CompareTag("Enemy")));
        for (int i = 0; i < 50; i++)
        {
            Spawner(1).SpawnObject();
            var p = Engine.play.Last().transform.position;
            Assert.True(Math.Abs(p.x) <= 30 && Math.Abs(p.z) <= 30 && p.y == 2.2f);
        }
    }
}
