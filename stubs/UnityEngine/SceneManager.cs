// Stand-in for the Unity engine's scene loading; scene files are not written: the host lays scenes out.
namespace UnityEngine.SceneManagement;

public struct Scene {
    public string name;
}

public static class SceneManager {
    static Scene active;

    // Stand-in's form of the loaded event: the host lays the new scene out here.
    public static event System.Action<Scene> sceneLoaded;

    public static Scene GetActiveScene() => active;

    // The current scene's objects are destroyed at once; the named scene becomes the active one.
    public static void LoadScene(string sceneName) {
        foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
        active = new Scene { name = sceneName };
        sceneLoaded?.Invoke(active);
    }
}
