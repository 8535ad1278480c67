/*
 * Spins the object about z on each unpaused frame by tempRot degrees. tempRot eases towards
 * rotSpeed, or towards zero after game over when stopOnGameOver is set.
 */
using UnityEngine;

public class EnemyRotation : MonoBehaviour
{
    public float rotSpeed = 5f;
    public bool stopOnGameOver = true;
    private float tempRot;
    private Vector2 size;

    private void Start()
    {
        tempRot = rotSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameController.gc.pause)
        {
            if (GameController.gc.gameover && stopOnGameOver)
            {
                // Lerp by Time.deltaTime closes that fraction of the gap each frame, so the spin
                // slows smoothly instead of stopping at once.
                tempRot = Mathf.Lerp(tempRot, 0, Time.deltaTime);

            }
            else
            {
                tempRot = Mathf.Lerp(tempRot, rotSpeed, Time.deltaTime);
            }
            transform.localEulerAngles = new Vector3(0f, 0f, transform.localEulerAngles.z + tempRot);
        }
    }
}
