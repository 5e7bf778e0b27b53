using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using N = System.Numerics;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scripts through the stand-in's frame loop; statics are shared, so each test starts clean.
public class GameTests
{
    readonly Collider player;

    public GameTests()
    {
        SceneManager.LoadScene("Test");
        player = Make<Collider>("Car", "Player");
        Time.timeScale = 1;
        Poimts.currentScore = Poimts1.currentat = 0;
        File.Delete("PlayerPrefs.txt");
    }

    static T Make<T>(string name, string tag = "Untagged") where T : Component, new() =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(0.5f); }

    static string Scene() => SceneManager.GetActiveScene().name;

    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);

    static string Output(Action act)
    {
        var before = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { act(); } finally { Console.SetOut(before); }
        return writer.ToString();
    }

    [Fact]
    public void CoinCountsOnceForThePlayerOnly()
    {
        var coin = Make<CoinPickup>("Coin");
        coin.coinValue = 2;
        Frames(1);
        coin.gameObject.SendMessage("OnTriggerEnter", Make<Collider>("Rock"));
        Assert.Equal((0, 0), (Poimts.currentScore, Poimts1.currentat));
        coin.gameObject.SendMessage("OnTriggerEnter", player);
        coin.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal((2, 1), (Poimts.currentScore, Poimts1.currentat));
        Assert.Null(GameObject.Find("Coin"));
    }

    [Theory]
    [InlineData(typeof(Touch1p), typeof(Touch), 1)]
    [InlineData(typeof(Touch3p), typeof(Touch3), 3)]
    [InlineData(typeof(Touch4p), typeof(Touch4), 4)]
    [InlineData(typeof(Touch5p), typeof(Touch5), 5)]
    public void TrapTakesItsValueOnlyOnceArmed(Type arming, Type trapType, int value)
    {
        var flag = arming.GetField("Touch");
        flag.SetValue(null, 1);
        var arm = new GameObject("Arm");
        typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(arming).Invoke(arm, null);
        var trap = new GameObject("Trap");
        typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(trapType).Invoke(trap, null);
        Poimts.currentScore = 10;
        Poimts1.currentat = 3;
        Frames(1);
        Assert.Equal(0, flag.GetValue(null));
        trap.SendMessage("OnTriggerEnter", player);
        Assert.Equal((10, 3), (Poimts.currentScore, Poimts1.currentat));
        arm.SendMessage("OnTriggerEnter", player);
        trap.SendMessage("OnTriggerEnter", player);
        Assert.Equal((10 - value, 2), (Poimts.currentScore, Poimts1.currentat));
        Assert.Null(GameObject.Find("Trap"));
    }

    [Fact]
    public void ObstacleEndsTheGame()
    {
        var obstacle = Make<NewBehaviourScript>("Obstacle");
        obstacle.gameObject.SendMessage("OnTriggerEnter", Make<Collider>("Rock"));
        Assert.Equal("Test", Scene());
        obstacle.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal("Game Over", Scene());
    }

    [Fact]
    public void HudDrawsPointsAndAttemptsBesideTheCentre()
    {
        Make<Poimts>("Hud").gameObject.AddComponent<Poimts1>();
        Poimts.currentScore = 4;
        Poimts1.currentat = 2;
        Assert.Equal("Box (x:330, y:11.3, width:140, height:33.4) font 30: Points: 4\n" +
            "Box (x:470, y:11.3, width:140, height:33.4) font 30: Attempts: 2\n", Output(() => Frames(1)));
    }

    [Fact]
    public void AttemptsAboveSevenStartANewGameAfterWaitTime()
    {
        Make<Poimts1>("Hud");
        Poimts1.currentat = 7;
        Frames(4);
        Poimts1.currentat = 8;
        Time.timeScale = 0;
        Frames(4);
        Time.timeScale = 1;
        Frames(1);
        Assert.Equal("Test", Scene());
        Frames(1);
        Assert.Equal("New Game", Scene());
    }

    [Fact]
    public void HighScoreIsBeatenShownAndKept()
    {
        HighScore Screen(int points)
        {
            var banner = new GameObject("NewHigh");
            banner.SetActive(false);
            var score = Make<HighScore>("Score");
            (score.newhigh, score.highscoreText, score.waitTime) = (banner, Make<Text>("Text"), 1);
            Poimts.currentScore = points;
            Frames(1);
            return score;
        }
        PlayerPrefs.SetInt("highScore", 5);
        var first = Screen(9);
        Assert.True(first.newhigh.activeSelf);
        Frames(1);
        Assert.True(first.newhigh.activeSelf);
        Frames(1);
        Assert.False(first.newhigh.activeSelf);
        Assert.Equal("High Score:9", first.highscoreText.text);
        SceneManager.LoadScene("Game Over");
        var second = Screen(3);
        Assert.False(second.newhigh.activeSelf);
        Assert.Equal("High Score:9", second.highscoreText.text);
        Assert.Equal(9, PlayerPrefs.GetInt("highScore", 0));
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestartsIt()
    {
        var ui = Make<UI>("Canvas");
        ui.pause = new GameObject("Pause");
        ui.gameObject.SendMessage("Pause");
        Assert.Equal((0f, true), (Time.timeScale, ui.pause.activeSelf));
        ui.gameObject.SendMessage("Pauseclose");
        Assert.Equal((1f, false), (Time.timeScale, ui.pause.activeSelf));
    }

    [Theory]
    [InlineData("StartEngine", "Track")]
    [InlineData("StartEngineU", "New Game")]
    [InlineData("Help", "Help")]
    [InlineData("StartHelp", "Main Menu")]
    [InlineData("Exit", "Test")]
    public void MenuButtonsSwitchScenesOrQuit(string button, string scene)
    {
        Application.quit = false;
        Make<UI>("Canvas").gameObject.SendMessage(button);
        Assert.Equal(scene, Scene());
        Assert.Equal(button == "Exit", Application.quit);
    }

    [Fact]
    public void NewRunResetsPointsAndAttempts()
    {
        (Poimts.currentScore, Poimts1.currentat) = (5, 6);
        Make<A0Call>("Canvas").gameObject.SendMessage("Start1");
        Assert.Equal((0, 0), (Poimts.currentScore, Poimts1.currentat));
    }

    [Fact]
    public void CameraFollowsInSelfOrWorldSpaceAndWarnsWithoutTarget()
    {
        var camera = Make<Follow>("Camera");
        Assert.Equal("Warning: Missing target ref !\n", Output(() => Frames(1)));
        Assert.Equal(N.Vector3.Zero, (N.Vector3)camera.transform.position);
        var car = player.transform;
        car.position = new Vector3(10, 0, 0);
        car.rotation = N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitY, MathF.PI / 2);
        Set(camera, "target", car);
        Set(camera, "offsetPosition", new Vector3(0, 2, -5));
        Frames(1);
        Near(new N.Vector3(5, 2, 0), camera.transform.position);
        Near(N.Vector3.Normalize(new N.Vector3(5, -2, 0)), N.Vector3.Transform(N.Vector3.UnitZ, camera.transform.rotation));
        Set(camera, "offsetPositionSpace", Space.World);
        Set(camera, "lookAt", false);
        Frames(1);
        Near(new N.Vector3(10, 2, -5), camera.transform.position);
        Assert.Equal((N.Quaternion)car.rotation, (N.Quaternion)camera.transform.rotation);
    }

    static void Near(N.Vector3 expected, N.Vector3 actual) => Assert.True(N.Vector3.Distance(expected, actual) < 1e-4f, $"{actual}");
}
