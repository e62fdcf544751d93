/*
 * Keeps a camera trailing a player object: each LateUpdate it eases a smoothed offset, then
 * updates a private target point from the player, then places the camera behind that point at a
 * fixed orientation. The target's z only ever advances, while its x drifts toward half the
 * player's x.
 */
using UnityEngine;
public class CameraFollowTest : MonoBehaviour {
    public GameObject player;

    public float inGameOffset = 4;
    public float pitch = 0.0f;
    public float yaw = 0.0f;
    public float roll = 0.0f;
    public float distance = 10.0f;

    private Vector3 playerPosition;
    private Vector3 targetPosition;
    private Vector3 offset;
    private Vector3 offsetTarget;

    private void LateUpdate()
    {
        SetOffsets(false);

        if (player != null)
        {
            playerPosition = player.transform.position;

            // Target z only moves forward, so the camera does not back up when the player moves
            // toward negative z.
            if (playerPosition.z >= targetPosition.z)
            {
                targetPosition.z = playerPosition.z;
            }

            // Gives 1 when the player is at or past the target z and 0 when five or more units
            // behind; example target 20, player 17.5 gives 0.5.
            float normalizedValue = Mathf.InverseLerp(targetPosition.z - 5, targetPosition.z, playerPosition.z);
            targetPosition.x = Mathf.Lerp(targetPosition.x, playerPosition.x * 0.5f, normalizedValue * 3 * Time.deltaTime);
        }
        transform.rotation = Quaternion.Euler(pitch, yaw, roll);
        // The rotated offset puts the camera `distance` units behind the target along the camera's
        // own facing.
        transform.position = targetPosition + offset + transform.rotation * new Vector3(0, 0, -distance);
    }

    private void SetOffsets(bool snap)
    {
        offsetTarget = Vector3.zero;
        offsetTarget.z = inGameOffset;

           // Offset eases toward (0, 0, inGameOffset) at a rate of two per second.
           offset = Vector3.Lerp(offset, offsetTarget, 2 * Time.deltaTime);
    }
}
