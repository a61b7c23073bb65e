using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public GameObject player; // 플레이어 오브젝트
    public GameObject gameOverUI; // 게임 오버 UI 패널
    public Button restartButton; // 재시작 버튼
    private bool isGameOver = false; // 게임이 종료되었는지 여부
    public static GameController Instance;

    private void Start()
    {
        // Hidden at start and shown only by GameOver.
        gameOverUI.SetActive(false); // 게임 시작할 때 UI 패널 비활성화
        restartButton.onClick.AddListener(RestartGame); // 재시작 버튼 클릭 이벤트 등록
    }

    private void Update()
    {
        // Checked only while the game is running, so GameOver runs once per hit.
        if (!isGameOver)
        {
            if (IsPlayerCollidingWithObstacle())
            {
                GameOver(); // 플레이어가 장애물과 충돌한 경우 게임 오버 호출
            }
        }
    }

    /// <summary>
    /// Uses bounding-box overlap with the first object tagged "Wood Trap" only. It returns false if
    /// that object or either collider is missing.
    /// </summary>
    private bool IsPlayerCollidingWithObstacle()
    {
        Collider playerCollider = player.GetComponent<Collider>();
        Collider obstacleCollider = GetObstacleCollider();

        if (playerCollider != null && obstacleCollider != null)
        {
            return playerCollider.bounds.Intersects(obstacleCollider.bounds);
        }

        return false;
    }

    private Collider GetObstacleCollider()
    {
        GameObject obstacle = GameObject.FindWithTag("Wood Trap");
        return obstacle?.GetComponent<Collider>();
    }

    /// <summary>
    /// The first instance becomes Instance. Any later one destroys its whole GameObject, not just
    /// this component.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Public so that it can be called through Instance.
    /// </summary>
    public void GameOver()
    {
        isGameOver = true;
        Debug.Log("게임 오버!");

        // 게임 오버 UI 패널 활성화
        gameOverUI.SetActive(true);
    }

    private void RestartGame()
    {
        // 현재 장면을 다시 로드합니다.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        gameOverUI.SetActive(false);

        // 게임 종료 여부를 false로 설정합니다.
        isGameOver = false;
    }
    private void MoveToNewScene()
    {
        SceneManager.LoadScene("GameOverScene");
    }
}
