/*
 * Each frame copies the player's x onto this object, leaving its y and z unchanged, when player is
 * set.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform player;

    private void Update()
    {
        if (player != null)
        {
            // 플레이어의 위치를 따라 x축으로만 따라가도록 설정
            Vector3 targetPosition = transform.position;
            targetPosition.x = player.position.x;
            transform.position = targetPosition;
        }
    }
}
