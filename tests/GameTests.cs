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
public class GameTests {
    /// <summary>
    /// Both colliders enter triggers in the tests, but only the one tagged "Player" should set them
    /// off.
    /// </summary>
    readonly Collider player, rock;
    readonly StringWriter output = new();

    public GameTests() {
        // Loading a scene destroys every object the previous test left behind.
        SceneManager.LoadScene("Test");
        (player, rock) = (Make<Collider>("Car", "Player"), Make<Collider>("Rock"));
        (Time.timeScale, Poimts.currentScore, Poimts1.currentAttempts) = (1, 0, 0);
        // The high score lives in this file, so deleting it means no score is stored.
        File.Delete("PlayerPrefs.txt");
        // What GUI.Box and Debug.LogWarning print is captured here for the assertions.
        Console.SetOut(output);
    }

    static T Make<T>(string name, string tag = "Untagged") where T : Component, new() =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(0.5f); }

    static string Scene() => SceneManager.GetActiveScene().name;

    static (int, int) Counters() => (Poimts.currentScore, Poimts1.currentAttempts);

    [Fact]
    public void CoinCountsOnceForThePlayerOnly() {
        var coin = Make<CoinPickup>("Coin").gameObject;
        // A collider that isn't tagged "Player" must leave both counters unchanged.
        coin.SendMessage("OnTriggerEnter", rock);
        Assert.Equal((0, 0), Counters());
        coin.SendMessage("OnTriggerEnter", player);
        // A second entry must not count again, so the result is one point and one attempt.
        coin.SendMessage("OnTriggerEnter", player);
        Assert.Equal((1, 1), Counters());
        Assert.Null(GameObject.Find("Coin"));
    }

    [Fact]
    public void TrapsTakeTheirValueOnlyOnceArmed() {
        Trap<Touch1p, Touch>(1);
        Trap<Touch3p, Touch3>(3);
        Trap<Touch4p, Touch4>(4);
        Trap<Touch5p, Touch5>(5);
    }

    void Trap<TArm, TTrap>(int value) where TArm : Component, new() where TTrap : Component, new() {
        // Each arm type has a static Touch field that marks the trap armed.
        var (flag, arm, trap) = (typeof(TArm).GetField("Touch"), Make<TArm>("Arm").gameObject, Make<TTrap>("Trap").gameObject);
        flag.SetValue(null, 1);
        (Poimts.currentScore, Poimts1.currentAttempts) = (10, 3);
        Frames(1);
        // The arm's first frame sets its flag back to 0, so a trap never starts out armed.
        Assert.Equal(0, flag.GetValue(null));
        trap.SendMessage("OnTriggerEnter", player);
        arm.SendMessage("OnTriggerEnter", rock);
        trap.SendMessage("OnTriggerEnter", player);
        Assert.Equal((10, 3), Counters());
        arm.SendMessage("OnTriggerEnter", player);
        trap.SendMessage("OnTriggerEnter", player);
        // An armed trap takes its value off the score and one attempt away: for value 3, (10, 3)
        // becomes (7, 2), and the trap is then gone from Find.
        Assert.Equal((10 - value, 2), Counters());
        Assert.Null(GameObject.Find("Trap"));
    }

    [Fact]
    public void ObstacleEndsTheGame() {
        var obstacle = Make<NewBehaviourScript>("Obstacle").gameObject;
        obstacle.SendMessage("OnTriggerEnter", rock);
        Assert.Equal("Test", Scene());
        obstacle.SendMessage("OnTriggerEnter", player);
        Assert.Equal("Game Over", Scene());
    }

    [Fact]
    public void HudDrawsPointsAndAttemptsSideBySide() {
        Make<Poimts>("Hud").gameObject.AddComponent<Poimts1>();
        (Poimts.currentScore, Poimts1.currentAttempts) = (4, 2);
        Frames(1);
        // The second box starts where the first ends: 330 + 140 = 470.
        Assert.Equal("Box Rect { x = 330, y = 11.3, width = 140, height = 33.4 } font 30: Points: 4\n" +
            "Box Rect { x = 470, y = 11.3, width = 140, height = 33.4 } font 30: Attempts: 2\n", output.ToString());
    }

    [Fact]
    public void AttemptsAboveSevenStartANewGameAfterWaitTime() {
        Make<Poimts1>("Hud");
        Poimts1.currentAttempts = 7;
        Frames(4);
        (Poimts1.currentAttempts, Time.timeScale) = (8, 0);
        // With timeScale 0 these frames must not bring the new game any closer.
        Frames(4);
        Time.timeScale = 1;
        Frames(1);
        // After half a second of running time the scene hasn't changed yet; it changes on the next
        // frame.
        Assert.Equal("Test", Scene());
        Frames(1);
        Assert.Equal("New Game", Scene());
    }

    [Fact]
    public void HighScoreIsBeatenShownAndKept() {
        HighScore Show(int points) {
            var score = Make<HighScore>("Score");
            (score.newhigh, score.highscoreText, score.waitTime) = (new GameObject("NewHigh"), Make<Text>("Text"), 1);
            (score.newhigh.activeSelf, Poimts.currentScore) = (false, points);
            // Two frames give one second, matching waitTime.
            Frames(2);
            return score;
        }
        PlayerPrefs.SetInt("highScore", 5);
        var first = Show(9);
        // 9 beats the stored 5, so the marker is shown; one frame later it is hidden and the text
        // reads the new score.
        Assert.True(first.newhigh.activeSelf);
        Frames(1);
        Assert.Equal((false, "High Score:9"), (first.newhigh.activeSelf, first.highscoreText.text));
        // This clears the first run's Score and NewHigh objects before the second run.
        SceneManager.LoadScene("Game Over");
        var second = Show(3);
        Assert.Equal((false, "High Score:9"), (second.newhigh.activeSelf, second.highscoreText.text));
        // A lower score leaves the marker hidden and keeps 9 both on screen and in the file.
        Assert.Equal(9, PlayerPrefs.GetInt("highScore", 0));
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestartsIt() {
        var ui = Make<UI>("Canvas");
        ui.pause = new GameObject("Pause");
        ui.Pause();
        Assert.Equal((0f, true), (Time.timeScale, ui.pause.activeSelf));
        ui.Pauseclose();
        Assert.Equal((1f, false), (Time.timeScale, ui.pause.activeSelf));
    }

    [Theory]
    [InlineData("StartEngine", "Track")]
    [InlineData("StartEngineU", "New Game")]
    [InlineData("Help", "Help")]
    [InlineData("StartHelp", "Main Menu")]
    [InlineData("Exit", "Test")]
    public void MenuButtonsSwitchScenesOrQuit(string button, string scene) {
        // Quit is static, so an earlier Exit case would otherwise leak into this one.
        Application.quit = false;
        Make<UI>("Canvas").gameObject.SendMessage(button);
        Assert.Equal((scene, button == "Exit"), (Scene(), Application.quit));
    }

    [Fact]
    public void NewRunResetsPointsAndAttempts() {
        (Poimts.currentScore, Poimts1.currentAttempts) = (5, 6);
        Make<A0Call>("Canvas").Start1();
        Assert.Equal((0, 0), Counters());
    }

    [Fact]
    public void CameraFollowsInSelfOrWorldSpaceAndWarnsWithoutTarget() {
        var camera = Make<Follow>("Camera");
        void Set(string field, object value) =>
            typeof(Follow).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(camera, value);
        void Near(N.Vector3 expected, N.Vector3 actual) => Assert.True(N.Vector3.Distance(expected, actual) < 1e-4f);
        // With no target the camera only logs a warning and stays at the origin.
        Frames(1);
        Assert.Equal("Warning: Missing target ref !\n", output.ToString());
        Near(default, camera.transform.position);
        var car = player.transform;
        (car.position, car.rotation) = (new Vector3(10, 0, 0), N.Quaternion.CreateFromYawPitchRoll(MathF.PI / 2, 0, 0));
        Set("target", car);
        Set("offsetPosition", new Vector3(0, 2, -5));
        Frames(1);
        Near(new(5, 2, 0), camera.transform.position);
        Near(N.Vector3.Normalize(new(5, -2, 0)), N.Vector3.Transform(N.Vector3.UnitZ, camera.transform.rotation));
        Set("offsetPositionSpace", Space.World);
        Set("lookAt", false);
        Frames(1);
        // In World space the offset is added unrotated, and with lookAt off the camera takes on
        // the car's rotation.
        Near(new(10, 2, -5), camera.transform.position);
        Assert.Equal(car.rotation, camera.transform.rotation);
    }
}
