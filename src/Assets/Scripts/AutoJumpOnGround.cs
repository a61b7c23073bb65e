using UnityEngine;

public class AutoJumpOnGround : MonoBehaviour
{
    /// <summary>
    /// Upward impulse strength. Its effect on jump height depends on the Rigidbody's mass.
    /// </summary>
    public float jumpForce = 10f;                // 점프 힘
    public LayerMask groundLayer;                // 땅 레이어

    private bool isGrounded;
    private bool wasGrounded;

    /// <summary>
    /// Jumps only on the frame the ray first finds ground, so resting on the ground gives one jump
    /// per landing, not one every frame.
    /// </summary>
    private void Update()
    {
        if (IsGrounded() && !wasGrounded)
        {
            Jump();
        }

        // Recorded after the jump check so that the next frame compares against this frame's
        // result.
        wasGrounded = IsGrounded();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = true;  // 땅에 닿았을 때 isGrounded를 true로 설정
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = false;  // 땅에서 벗어났을 때 isGrounded를 false로 설정
        }
    }

    private void Jump()
    {
        Rigidbody rb = GetComponent<Rigidbody>();

        if (rb != null)
        {
            rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);  // 위쪽 방향으로 점프
        }
    }

    private bool IsGrounded()
    {
        // The ray starts at the object's pivot, so the pivot must be within 0.1 units above a
        // groundLayer collider for this to return true.
        float raycastDistance = 0.1f;  // 레이캐스트의 길이
        bool grounded = Physics.Raycast(transform.position, Vector3.down, raycastDistance, groundLayer);

        // 디버그 로그 추가
        Debug.Log("Grounded: " + grounded);

        return grounded;  // 땅에 닿았으면 true, 아니면 false
    }
}
