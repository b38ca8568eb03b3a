// Plain stand-in for the Unity engine: scene loading; scenes are not written, so a loaded scene starts empty.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    static Scene active;

    /// <summary>
    /// Clears at once, while Unity loads on the next frame.
    /// </summary>
    public static void LoadScene(string name)
    {
        Engine.Clear();
        active.name = name;
    }

    public static Scene GetActiveScene() => active;
}
