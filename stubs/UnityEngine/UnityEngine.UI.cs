// Part of the plain stand-in for the Unity engine: a text that is not drawn, and the one scene rebuilt at the frame's end.
namespace UnityEngine.UI { public class Text : Component { public string text; } }
namespace UnityEngine.SceneManagement { public static class SceneManager { public static void LoadScene(int sceneBuildIndex) => Engine.loading = true; } }
