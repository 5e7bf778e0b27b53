// The engine's part, played by a console program: lays each scene out in code, plays the route in
// the arguments through the UnityEngine stand-in and prints what a player would see after each word.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds each scene's objects in code whenever a scene loads, then loads "Main Menu" and treats
// each argument as one step of play. A number runs that many seconds of frames with printing
// silenced. The name of an object in a scene that has a car moves the car onto it and fires its
// trigger. Any other word is sent to the Canvas as a message. After every step one more frame runs
// and a status line is printed, and the run ends once Application.quit is set.
int n = 0;
// The handler runs inside LoadScene after the old scene's objects are destroyed, so every scene
// gets its own Canvas with a hidden pause panel.
SceneManager.sceneLoaded += scene => {
    var ui = new GameObject("Canvas").AddComponent<UI>();
    ui.gameObject.AddComponent<A0Call>();
    ui.pause = new GameObject("PausePanel");
    ui.pause.SetActive(false);
    if (scene.name == "Track") {
        var car = new GameObject("Car");
        car.tag = "Player";
        car.AddComponent<Collider>();
        var follow = new GameObject("Camera").AddComponent<Follow>();
        // Follow's fields are non-public, so they are set by reflection and each name must match a
        // field exactly.
        foreach (var (field, value) in new (string, object)[] {
            ("target", car.transform), ("offsetPosition", new Vector3(0, 3, -6)), ("offsetPositionSpace", Space.Self), ("lookAt", true) })
            typeof(Follow).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(follow, value);
        new GameObject("HUD").AddComponent<Poimts>().gameObject.AddComponent<Poimts1>();
        // Resetting the count makes every load of Track place its objects at the same spots.
        n = 0;
        for (int i = 0; i < 8; i++) Put<CoinPickup>("Coin");
        Put<Touch1p>("Arm1"); Put<Touch>("Trap1");
        Put<Touch3p>("Arm3"); Put<Touch3>("Trap3");
        Put<Touch4p>("Arm4"); Put<Touch4>("Trap4");
        Put<Touch5p>("Arm5"); Put<Touch5>("Trap5");
        Put<NewBehaviourScript>("Obstacle");
    }
    if (scene.name == "Game Over") {
        var score = new GameObject("Score").AddComponent<HighScore>();
        (score.newhigh, score.highscoreText) = (new GameObject("NewHigh"), score.gameObject.AddComponent<Text>());
        score.newhigh.SetActive(false);
    }
};
SceneManager.LoadScene("Main Menu");

var screen = Console.Out;
foreach (var word in args) {
    Console.WriteLine("> " + word);
    var (car, target) = (GameObject.Find("Car"), GameObject.Find(word));
    if (float.TryParse(word, out var seconds)) {
        Console.SetOut(TextWriter.Null);
        // The loop starts at 1 because the frame after each word adds one more, so "2" gives 19 +
        // 1 = 20 frames of 0.1 s.
        for (int i = 1; i < seconds * 10; i++) Engine.Frame(0.1f);
        Console.SetOut(screen);
    }
    else if (car != null && target != null) {
        // Turning comes before moving: once the car stands on the target, LookAt would leave the
        // rotation as it was.
        car.transform.LookAt(target.transform);
        car.transform.position = target.transform.position;
        target.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
    }
    else GameObject.Find("Canvas").SendMessage(word);
    Engine.Frame(0.1f);
    // Score only exists in the Game Over scene, hence the null check.
    var (camera, high) = (GameObject.Find("Camera"), GameObject.Find("Score")?.GetComponent<HighScore>());
    Console.WriteLine(SceneManager.GetActiveScene().name
        + (camera != null ? $" | camera {camera.transform.position}" : "")
        + $" | pause {Shown(GameObject.Find("Canvas").GetComponent<UI>().pause)}"
        + (high != null ? $" | new high {Shown(high.newhigh)} | {high.highscoreText.text}" : ""));
    if (Application.quit) break;
}

string Shown(GameObject panel) => panel.activeSelf ? "shown" : "hidden";

void Put<T>(string name) where T : Component, new() {
    // d grows 10, 20, … 170 over the 17 objects, so the layout runs up z to 60 and then along x:
    // the first coin sits at (0, 0, 10), the sixth at (0, 0, 60), the Obstacle at (110, 0, 60).
    var d = 10 * ++n;
    new GameObject(name).AddComponent<T>().transform.position = new Vector3(Math.Max(d - 60, 0), 0, Math.Min(d, 60));
}
