/*
 * Follows the player's height: before game over, each frame lerps its local y towards the player's
 * y, clamped between the minHeight and maxHeight markers. A light stays yellow until the player is
 * seen not jumping and a one-second delay has passed, then blinks between red and offColor every
 * lightCounter seconds. It is held red after game over. OnEnable resets the light, the delay and
 * the height.
 */
using UnityEngine;

public class FollowerEnemy : MonoBehaviour
{
    private GameObject player;
    public GameObject minHeight;
    public GameObject maxHeight;
    private float startPosX;
    public float speed = 1f;
    public GameObject lightSprite;
    private bool lightsOn = true;
    public float lightCounter = 1f;
    public Color onColorRed;
    public Color onColorYellow;
    public Color offColor;
    private bool feelTheEnemy;
    private float tempLightCounter;
    private float initTimer = 1f;
    private float tempInit;

    private void OnEnable() {
        feelTheEnemy = false;
        tempInit = initTimer;
        tempLightCounter = lightCounter;
        lightSprite.GetComponent<SpriteRenderer>().color = onColorYellow;
        transform.localPosition = new Vector2(transform.localPosition.x, minHeight.transform.localPosition.y);
    }

    private void Awake() {
        startPosX = transform.localPosition.x;
    }

    // Use this for initialization
    void Start()
    {
        // The followed player is the first child of the character object, and the reference is
        // cached once.
        player = GameController.gc.character.transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameController.gc.gameover)
        {
            if(!feelTheEnemy && !CharacterMovement.cm.jump) {
                feelTheEnemy = true;
            }
            tempInit -= Time.deltaTime;
            // tempInit decreases every frame, so the one-second delay counts from enable, not from
            // when feelTheEnemy turns true.
            if (feelTheEnemy && tempInit < 0f)
            {
                tempLightCounter -= Time.deltaTime;
                if (tempLightCounter < 0f)
                {
                    if (lightsOn)
                    {
                        lightSprite.GetComponent<SpriteRenderer>().color = offColor;
                        tempLightCounter = lightCounter;
                        lightsOn = !lightsOn;
                    }
                    else
                    {
                        lightSprite.GetComponent<SpriteRenderer>().color = onColorRed;
                        tempLightCounter = lightCounter;
                        lightsOn = !lightsOn;
                    }
                }
            }
            else
            {
                lightSprite.GetComponent<SpriteRenderer>().color = onColorYellow;
            }

            // Compares local positions; for example, player y 5 with a max marker at 3 gives a
            // target of 3.
            float tempPos = Mathf.Clamp(player.transform.localPosition.y, minHeight.transform.localPosition.y, maxHeight.transform.localPosition.y);
            Vector2 newPos = new Vector2(transform.localPosition.x, tempPos);
            transform.localPosition = Vector2.Lerp(transform.localPosition, newPos, speed * Time.deltaTime);
        }
        else
        {
            lightSprite.GetComponent<SpriteRenderer>().color = onColorRed;
        }
    }
}
