/*
 * Moves the camera toward the player and offers shake, zoom-punch and tween-to-position effects.
 * Update eases the camera each frame toward a target. That target follows the player once
 * CharacterMovement reports a jump, returns to the origin on game over, and stops being updated
 * while completeStat is set.
 */
using UnityEngine;

public class MainCamPlayerFollower : MonoBehaviour
{
    public static MainCamPlayerFollower mcpf;
    public GameObject player;
    public float yOffset;

    Vector3 playerPos = new Vector3(0, 0, -10f);

    public bool canFollow;

    /// <summary>
    /// Tweened by name in CameraPunch; the setter pushes each value onto the main camera.
    /// </summary>
    public float CamSize 
    { 
        get
        {
            return tempCam;
        }
        set
        {
            tempCam = value;
            Camera.main.orthographicSize = tempCam;
        }
    }

    public float tempCam;
    float cameraSize;

    void Awake()
    {
        mcpf = this;
        // Base size that every CameraPunch springs back to.
        cameraSize = Camera.main.orthographicSize;
    }

    public void CameraShake(Vector3 magnit, GoShakeType shakeType, float shakeTime = 1f)
    {
        Go.killAllTweensWithTarget(transform);

        Go.to(transform, shakeTime, new GoTweenConfig().shake(magnit, shakeType, 1));
    }

    public void CameraPunch(float size = 0.2f, float time = 1f, GoEaseType ease = GoEaseType.BackOut)
    {
        // Kills only tweens on this component, so a punch restarts cleanly without stopping shakes
        // on the transform.
        Go.killAllTweensWithTarget(this);        
        Camera.main.orthographicSize = cameraSize - size;
        tempCam = Camera.main.orthographicSize;
        Go.to(this, time, new GoTweenConfig().floatProp("CamSize", cameraSize).setEaseType(ease));
    }

    void Update()
    {
        if (!GameController.gc.completeStat)
        {
            if (GameController.gc.gameover)
            {
                playerPos = new Vector3(0, 0, -10f);
            }
            else
            {
                if (!canFollow)
                {
                    // Latches: once the jump is seen, it is not re-read here and following
                    // continues.
                    canFollow = player.GetComponent<CharacterMovement>().jump;
                }
                if (canFollow)
                {
                    playerPos = new Vector3(player.transform.position.x, player.transform.position.y - yOffset, -10f);
                }
            }

            // Lerping by deltaTime closes a fraction of the remaining gap each frame, about 1.7%
            // at 60 fps.
            transform.position = Vector3.Lerp(transform.position, playerPos, Time.deltaTime);
        }
    }

    public void GoToPosition(Vector3 pos, float delay = 0f)
    {
        Vector3 position = new Vector3(pos.x, pos.y, -10f);
        Go.to(transform, 2f, new GoTweenConfig().setDelay(delay).position(position).setEaseType(GoEaseType.CubicInOut));
    }
}
