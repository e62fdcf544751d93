/*
 * Moves the camera forward with the player's car in LateUpdate, after the car has moved for the
 * frame. It advances only once the car's z passes the camera's z plus the current offset. The
 * tracked target z only grows, so the camera never goes back. The x eases toward half the car's x,
 * and the final position sits distance units behind the target along the pitch, yaw and roll
 * rotation.
 */
using UnityEngine;


public class FollowCamera : MonoBehaviour {

  Vector3 offset = Vector3.zero;
  Vector3 offsetTarget = Vector3.zero;
  Vector3 playerPosition, targetPosition;
  public float pitch = 0, yaw = 0, roll = 0;
  public float inGameOffset = 4f;
  public float distance = 10f;

  void LateUpdate()
  {
    if (UnitZ.gameManager != null && UnitZ.gameManager.gameController != null && UnitZ.gameManager.gameController.carController != null)
    {

      if (UnitZ.gameManager.gameController.carController.transform.position.z >=
          (this.transform.position.z + Mathf.Abs(offset.z)))
      {

        SetOffsets(false);

        this.playerPosition = UnitZ.gameManager.gameController.carController.transform.position;

        if (this.playerPosition.z >= this.targetPosition.z)
        {
          this.targetPosition.z = this.playerPosition.z;
        }

        // After the line above, the car is always at or behind the target z, so normalizedValue is
        // 1 whenever the car leads. That makes the x easing rate 3 * deltaTime, about 5% of the
        // gap per frame at 60 fps.
        float normalizedValue = Mathf.InverseLerp(this.targetPosition.z - 5, this.targetPosition.z, this.playerPosition.z);

        this.targetPosition.x = Mathf.Lerp(this.targetPosition.x, this.playerPosition.x * 0.5f, normalizedValue * 3 * Time.deltaTime);

        this.transform.rotation = Quaternion.Euler(pitch, yaw, roll); //Rotate the camera dpending on pitch, yaw, roll
        this.transform.position = targetPosition + offset + (transform.rotation * new Vector3(0, 0, -distance));
      }
    }


  }

  void SetOffsets(bool snap)
  {
    offsetTarget = Vector3.zero;

    offsetTarget.z = inGameOffset;


    // Eases offset toward (0, 0, inGameOffset) by 2 * deltaTime of the remaining gap each frame.
    offset = Vector3.Lerp(offset, offsetTarget, 2f * Time.deltaTime);
  }

}
