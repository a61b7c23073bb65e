/*
 * Drives a player that moves only along x, jumps from the ground, dashes on a cooldown and stops
 * play on touching an Obstacle. Update reads key presses and FixedUpdate applies them through the
 * Rigidbody, with jumpPressed carrying a jump request between the two. Collision callbacks keep
 * isGrounded current and trigger GameOver, which freezes the body and shows the UI; the restart
 * button reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Panggu : MonoBehaviour
{
    public GameObject dashEffect; // 대쉬 시 생성되는 이펙트
    public GameObject gameOverUI;
    public Button restartButton;
    public float moveSpeed = 5f;
    public float jumpForce = 10f;
    public float dashSpeed = 15f;
    public float dashCooldown = 2f;
    private bool isGameOver = false;
    private bool isGrounded = false;
    private bool isDashing = false;
    private bool jumpPressed = false;
    private float dashCooldownTimer;
    private Rigidbody playerRigidbody;

    private void Start()
    {
        gameOverUI.SetActive(false);
        dashEffect.SetActive(false);
        playerRigidbody = GetComponent<Rigidbody>();
        restartButton.onClick.AddListener(RestartGame);
    }

    private void Update()
    {
        if (!isGameOver)
        {
            // 대쉬 입력 처리
            dashCooldownTimer -= Time.deltaTime;
            if (Input.GetKeyDown(KeyCode.LeftShift) && !isDashing && dashCooldownTimer <= 0f)
            {
                Dash();
            }

            // Latched with |= so a press in a frame that has no physics step still reaches the
            // next FixedUpdate, which clears it.
            jumpPressed |= Input.GetButtonDown("Jump");
        }
    }

    private void FixedUpdate()
    {
        if (!isGameOver)
        {
            // 좌우 이동
            float moveHorizontal = Input.GetAxis("Horizontal");
            float moveVertical = 0f; // 상하 이동 방지

            float currentMoveSpeed = isDashing ? dashSpeed : moveSpeed;

            // Example: axis 1 and a 0.02 s fixed step give 1 × 5 × 0.02 = 0.1 units per step, or
            // 0.3 while dashing.
            Vector3 movement = new Vector3(moveHorizontal, 0f, moveVertical) * currentMoveSpeed * Time.fixedDeltaTime;
            // Y is taken from the body's current position, so gravity and jump impulses control
            // height rather than input.
            playerRigidbody.MovePosition(new Vector3(playerRigidbody.position.x + movement.x, playerRigidbody.position.y, playerRigidbody.position.z + movement.z));

            // 점프 입력 처리
            if (isGrounded && jumpPressed)
            {
                Jump();
            }
            // Cleared even when not grounded, so a press in mid-air is dropped instead of being
            // queued for landing.
            jumpPressed = false;
        }
    }

    private void Dash()
    {
        isDashing = true;
        dashCooldownTimer = dashCooldown;
        dashEffect.SetActive(true);
        // EndDash is called by name after 0.5 s, so renaming that method stops dashes from ending.
        Invoke("EndDash", 0.5f);
    }

    private void EndDash()
    {
        isDashing = false;
        dashEffect.SetActive(false);
    }

    private void Jump()
    {
        playerRigidbody.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
        isGrounded = false;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!isGameOver && collision.gameObject.CompareTag("Obstacle"))
        {
            GameOver();
        }

        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = true;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = false;
        }
    }

    private void GameOver()
    {
        isGameOver = true;
        Debug.Log("게임 오버!");

        gameOverUI.SetActive(true);

        // 플레이어의 움직임을 멈추기 위해 Rigidbody의 속도를 0으로 설정
        playerRigidbody.velocity = Vector3.zero;
        playerRigidbody.useGravity = false;
    }

    private void RestartGame()
    {
        // 현재 장면을 다시 로드합니다.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        gameOverUI.SetActive(false);

        // 게임 종료 여부를 false로 설정합니다.
        isGameOver = false;
    }
}
