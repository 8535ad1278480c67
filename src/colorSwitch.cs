/*
 * Blinks a sprite between onColor and offColor, switching every blinkTimer seconds; with 0.5, a
 * full on-off cycle takes one second. The timer resets to zero, which drops any overshoot.
 */
using UnityEngine;

public class colorSwitch : MonoBehaviour {

    float timer;
    public float blinkTimer;

    public Color onColor;
    public Color offColor;

    bool isOn;

	// Update is called once per frame
	void Update ()
    {
        timer += Time.deltaTime;
        if(timer >= blinkTimer)
        {
            isOn = !isOn;

            timer = 0;
            if (isOn)
            {
                GetComponent<SpriteRenderer>().color = onColor;
            }
            else
            {
                GetComponent<SpriteRenderer>().color = offColor;
            }
        }
	}
}
