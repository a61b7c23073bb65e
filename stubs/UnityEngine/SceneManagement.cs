// Unity 엔진 대역(stand-in): 로드는 활성 씬만 바꾼다

namespace UnityEngine.SceneManagement;

public record struct Scene(string name, int buildIndex);

public static class SceneManager
{
    // 빌드 설정의 씬 목록
    public static List<string> scenes = new();
    public static event Action<Scene> sceneLoaded;
    private static Scene active;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(int sceneBuildIndex)
    {
        active = new Scene(scenes[sceneBuildIndex], sceneBuildIndex);
        // Fires sceneLoaded at once; Unity finishes loading next frame.
        sceneLoaded?.Invoke(active);
    }

    public static void LoadScene(string sceneName) => LoadScene(scenes.IndexOf(sceneName));
}
