/*
 * Resets the engine, registers two scene names and loads the first, then builds the level in code:
 * ground, obstacle, goal and trap boxes, the player, a following camera, a bouncing ball, two
 * controllers wired to the panels and buttons, and the resolution fixer. Play maps one input line
 * to one Engine.Frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// 씬 대신: GameScene1의 오브젝트를 코드로 만든다
public class Stage
{
    public GameObject player, dashEffect, mainCamera, ball, fixer, gameOverUI, nextStageUI;
    public Button restartButton, nextButton;

    public Stage(int width, int height)
    {
        Engine.Clear();
        GameController.Instance = null; // 새 씬: 이전 컨트롤러는 없다
        Screen.width = width;
        Screen.height = height;
        SceneManager.scenes = ["GameScene1", "GameScene2"];
        SceneManager.LoadScene(0);

        // Layer 8 makes the ground the only box matched by the ball's groundLayer mask 1 << 8.
        Box("Ground", "Ground", 0f, -1f, 0f, 60f).layer = 8;
        Box("Obstacle", "Obstacle", 5f, 0f, 0f, 1f);
        Box("Goal", "Winerr", 12f, 0f, 0f, 1f);
        Box("Wood Trap", "Wood Trap", -5f, 0f, 0f, 1f);
        gameOverUI = new GameObject("GameOverPanel");
        restartButton = gameOverUI.AddComponent<Button>();
        nextStageUI = new GameObject("NextStagePanel");
        nextButton = nextStageUI.AddComponent<Button>();
        dashEffect = new GameObject("DashEffect");

        player = Box("Panggu", "Player", 0f, 0f, 0f, 1f);
        player.AddComponent<Rigidbody>();
        // AddComponent runs Awake at once on an active object, so Panggu's Awake sees the fields
        // below still unset; they are in place by Start on the first frame.
        Panggu panggu = player.AddComponent<Panggu>();
        panggu.dashEffect = dashEffect;
        panggu.gameOverUI = gameOverUI;
        panggu.restartButton = restartButton;
        mainCamera = new GameObject("Main Camera");
        mainCamera.transform.position = new Vector3(0f, 2f, -10f);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraFollow>().player = player.transform;

        // 길 밖에서 떨어지는 공
        ball = Box("Ball", "Untagged", -2f, 1f, 3f, 1f);
        // Placed at z 3, the ball's box spans z 2.5 to 3.5, clear of the player and the other
        // boxes but still over the 60-wide ground.
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AutoJumpOnGround>().groundLayer = 1 << 8;

        GameController controller = new GameObject("GameController").AddComponent<GameController>();
        controller.player = player;
        controller.gameOverUI = gameOverUI;
        controller.restartButton = restartButton;
        GameNext1 next = new GameObject("GameNext1").AddComponent<GameNext1>();
        next.player = player;
        next.gameOverUI = nextStageUI;
        next.restartButton = nextButton;

        // 프리팹은 씬 밖에; 필드를 채운 뒤 켜야 Awake가 본다
        GameObject scissor = new("BackScissor");
        scissor.AddComponent<Camera>();
        // Outside Engine.objects it gets no frames or physics and allCameras skips it; only its
        // clones join the scene.
        Engine.objects.Remove(scissor);
        fixer = new GameObject("FixedResolution");
        fixer.SetActive(false);
        fixer.AddComponent<FixedResolution>().m_objBackScissor = scissor;
        fixer.SetActive(true);
    }

    // 피벗은 바닥 가운데, 높이 1
    private static GameObject Box(string name, string tag, float x, float y, float z, float width)
    {
        GameObject box = new(name) { tag = tag };
        box.transform.position = new Vector3(x, y, z);
        Collider collider = box.AddComponent<Collider>();
        collider.size = new Vector3(width, 1f, width);
        collider.center = new Vector3(0f, 0.5f, 0f);
        return box;
    }

    public static string[] Cameras() => Camera.allCameras.Select(c => $"{c.gameObject.name} ({c.rect.x:0.###}, {c.rect.y:0.###}, {c.rect.width:0.###}, {c.rect.height:0.###})").ToArray();

    // 한 프레임: left, right, jump, dash, click
    public void Play(string line)
    {
        string[] words = line.Split(' ');
        // left and right together cancel to 0; unknown words are ignored.
        Input.SetAxis("Horizontal", (words.Contains("right") ? 1f : 0f) - (words.Contains("left") ? 1f : 0f));
        if (words.Contains("jump"))
        {
            Input.Press("Jump");
        }
        if (words.Contains("dash"))
        {
            // Stored as LeftShift because GetKeyDown matches presses by the KeyCode's name.
            Input.Press("LeftShift");
        }
        if (words.Contains("click"))
        {
            (gameOverUI.activeSelf ? restartButton : nextStageUI.activeSelf ? nextButton : null)?.onClick.Invoke();
        }
        // The default 0.02 s frame runs one fixed step, FixedUpdate then physics.
        Engine.Frame();
    }
}
