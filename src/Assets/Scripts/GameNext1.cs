/*
 * Checks every frame whether the player overlaps the object tagged "Winerr". On the first overlap
 * it shows the game-over UI and zeroes the player's velocities. The restart button, wired in
 * Start, loads "GameScene2". Once isGameOver is set, checking stops, so this happens only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameNext1 : MonoBehaviour
{
    public GameObject player;
    public GameObject gameOverUI;
    public Button restartButton;
    private bool isGameOver = false;

    private void Start()
    {
        gameOverUI.SetActive(false);
        restartButton.onClick.AddListener(MoveToNewScene);
    }

    private void Update()
    {
        if (!isGameOver)
        {
            if (IsPlayerCollidingWithObstacle())
            {
                GameOver();
            }
        }
    }
    private bool IsPlayerCollidingWithObstacle()
    {
        Collider playerCollider = player.GetComponent<Collider>();
        Collider obstacleCollider = GetObstacleCollider();

        if (playerCollider != null && obstacleCollider != null)
        {
            // Compares world-space axis-aligned bounding boxes, not exact shapes, so boxes that
            // touch count as a hit even when the meshes do not.
            return playerCollider.bounds.Intersects(obstacleCollider.bounds);
        }

        return false;
    }

    private Collider GetObstacleCollider()
    {
        // Looked up again on every call; with no tagged object, or one without a Collider, the
        // check returns false.
        GameObject obstacle = GameObject.FindWithTag("Winerr");
        return obstacle?.GetComponent<Collider>();
    }
    private void GameOver()
    {
        isGameOver = true;
        Debug.Log("다음 스테이지!");

        // 게임 오버 UI를 활성화합니다.
        gameOverUI.SetActive(true);

        Rigidbody playerRigidbody = player.GetComponent<Rigidbody>();

        // 플레이어의 움직임을 멈추기 위해 Rigidbody의 속도를 0으로 설정
        playerRigidbody.velocity = Vector3.zero;
        playerRigidbody.angularVelocity = Vector3.zero;
    }
    public void MoveToNewScene()
    {
        SceneManager.LoadScene("GameScene2");
    }
}
