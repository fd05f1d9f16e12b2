using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

//one class, so that the tests share the stand-in's static state one after another
public class GameTests
{
    public GameTests()
    {
        Game.Build();
        Time.timeScale = 1;
        Application.quitting = false;
    }

    static void Run(int frames, params KeyCode[] keys)
    {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    [Fact]
    public void MenuPlayLoadsTheGameSceneAndQuitQuits()
    {
        SceneManager.LoadScene("_Scenes/MainMenu");
        Run(1);
        var menu = Object.FindObjectOfType<MainMenu>();
        menu.PlayGame();
        Run(110);
        Assert.Equal("_Scenes/GameScene", Engine.scene);
        Assert.Equal("100", Object.FindObjectOfType<PlayerController>().HealthText.text);
        Assert.Single(Engine.play, g => g.CompareTag("Enemy"));
        Assert.False(Application.quitting);
        menu.QuitGame();
        Assert.True(Application.quitting);
    }
}
