/*
 * Spins its object around z at speed degrees per second; 50 at 0.02 s per frame gives one degree a
 * frame. After game over rot, which was tracking the step, decays toward zero, so the spin slows
 * instead of stopping.
 */
using UnityEngine;

public class CharacterRotation : MonoBehaviour {

    float zRotation;
    float rot;

    public float speed = 50;
	
	// Update is called once per frame
	void Update ()
    {
        zRotation = Time.deltaTime * speed;

        if (!GameController.gc.pause && GameController.gc.canRotate)
        {
            if (GameController.gc.gameover)
            {
                rot = Mathf.Lerp(rot, 0, Time.deltaTime);
                transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + rot);
            }
            else
            {
                rot = Mathf.Lerp(rot, zRotation, Time.deltaTime * 0.5f);
                transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + zRotation);
            }
        }
    }
}
