/*
 * Moves the player body. A tap or space press triggers a jump or, once that is spent, a double
 * jump; each one clears velocity, applies an upward impulse in the body's local frame and turns
 * the sprite a quarter turn. The jump and doubleJump flags are armed by ResetJump and spent by
 * Jump and DoubleJump, while canJump and canDoubleJump gate them per tutorial stage. In jetpack
 * mode gravity is lowered and holding space pushes upward instead; otherwise gravity comes from
 * the current world's settings each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterMovement : MonoBehaviour 
{
    public static CharacterMovement cm;
    Rigidbody2D rd;

    public Transform world;
    public GameObject mainChar;

    public float jumpForce = 5;
    public float doubleJumpForce = 5;

    public bool jump;
    bool doubleJump;

    public bool canJump = true;
    public bool canDoubleJump = true;

    bool isTouched;

    public bool jetpack;
    public float jetPackGravity = 0.5f;

    /// <summary>
    /// In the first world the tutorial flags limit jumping: no jumps while the jump tutorial runs,
    /// and single jumps only during the double-jump tutorial. Every other world allows both.
    /// </summary>
    void OnEnable()
    {
        if(ChangeWorld.change.worldIndex == 0)
        {
            if (GameMaster.jumpTutorial)
            {
                cm.SetJumpAccess(false, false);
            }
            else if (GameMaster.doubleJumpTutorial)
            {
                cm.SetJumpAccess(true, false);
            }
            else
            {
                cm.SetJumpAccess(true, true);
            }
        }
        else
        {
            cm.SetJumpAccess(true, true);
        }
    }

    void Awake()
    {
        cm = this;
    }

    // Use this for initialization
    void Start()
    {
        rd = gameObject.GetComponent<Rigidbody2D>();
    }

    public void SetJumpAccess(bool allowJump = true, bool allowDoubleJump = true)
    {
        canJump = allowJump;
        canDoubleJump = allowDoubleJump;
    }

    float timer = 0;
    // Update is called once per frame
    void Update()
    {
        if (!jetpack)
        {
            rd.gravityScale = GameMaster.worlds[ChangeWorld.change.worldIndex].gravity;

            // Input counts only for a press or touch begun this frame, not over an object tagged
            // excludeUiTouch, and not while paused.
            if ((GetSpace() && (!IsPointerOverUIObject() && !GameController.gc.pause)) ||
                (GetTouch() && (!IsPointerOverUIObject()) && !GameController.gc.pause))
            {
                // Jump is tried first; a double jump fires only once jump is spent and doubleJump
                // is still armed.
                if (jump && canJump)
                {
                    Jump();
                    GameMaster.jumpCount++;
                }
                else if (doubleJump && !jump && canDoubleJump && !GameController.gc.pause)
                {
                    DoubleJump();
                    GameMaster.jumpCount++;
                }
            }
        }
        else
        {
            rd.gravityScale = jetPackGravity;

            // GetKey, not GetKeyDown, so the force is applied on every frame space is held, twice
            // jumpForce each frame.
            if (Input.GetKey(KeyCode.Space) && !IsPointerOverUIObject())
            {
                rd.AddForce(2 * jumpForce * Vector2.up);
            }
        }
    }

    float charRotateTemp;

    public void Jump()
    {
        // Once the stored angle reaches a full turn it is reset and the sprite snapped to zero,
        // keeping the value under 360.
        if(charRotateTemp >= 360)
        {
            charRotateTemp = 0;
            mainChar.transform.localEulerAngles = new Vector3(0, 0, charRotateTemp);
        }

        jump = false;
        GetComponent<AudioManager>().PlayMusic();
        // Clearing velocity makes every jump the same height, however the body was falling.
        rd.velocity = Vector2.zero;

        rd.AddRelativeForce(new Vector2(0, jumpForce), ForceMode2D.Impulse);

        Go.killAllTweensWithTarget(mainChar.transform);
        // Rounds down to a quarter turn ahead of the current angle: 95 degrees gives 185, which
        // floors to 180.
        charRotateTemp = mainChar.transform.localEulerAngles.z + 90f;
        charRotateTemp = Mathf.Floor(charRotateTemp / 90) * 90;
        Go.to(mainChar.transform, 0.2f, new GoTweenConfig().localEulerAngles(new Vector3(0, 0, charRotateTemp)).setEaseType(GoEaseType.Linear));
    }

    public void DoubleJump()
    {
        if (charRotateTemp >= 360)
        {
            charRotateTemp = 0;
            mainChar.transform.localEulerAngles = new Vector3(0, 0, charRotateTemp);
        }

        doubleJump = false;

        GetComponent<AudioManager>().PlayMusic();
        rd.velocity = Vector2.zero;
        rd.AddRelativeForce(new Vector2(0, doubleJumpForce), ForceMode2D.Impulse);

        // Builds on the stored target rather than the live angle, adding one more quarter turn to
        // where the first jump's tween was heading.
        charRotateTemp += 90;
        charRotateTemp = Mathf.Floor(charRotateTemp / 90) * 90;

        Go.killAllTweensWithTarget(mainChar.transform);
        Go.to(mainChar.transform, 0.2f, new GoTweenConfig().localEulerAngles(new Vector3(0, 0, charRotateTemp)).setEaseType(GoEaseType.Linear));
    }

    /// <summary>
    /// Used for springs: disarms both jumps and spins the sprite from zero through spinCount half
    /// turns over timeToSpin seconds.
    /// </summary>
    public void SpringForce(float springForce, int spinCount, float timeToSpin)
    {
        rd.velocity = Vector2.zero;
        rd.AddRelativeForce(new Vector2(0, springForce), ForceMode2D.Impulse);
        jump = false;
        doubleJump = false;

        Go.killAllTweensWithTarget(mainChar.transform);
        mainChar.transform.localEulerAngles = Vector3.zero;
        Go.to(mainChar.transform, timeToSpin, new GoTweenConfig().localEulerAngles(new Vector3(0, 0, spinCount * 180)).setEaseType(GoEaseType.Linear));
    }

    bool GetSpace()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raycasts the UI at the mouse or touch position and returns true only when the topmost hit
    /// has the excludeUiTouch tag; hits on other UI return false.
    /// </summary>
    bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        if (results.Count > 0)
        {
            return results[0].gameObject.tag == "excludeUiTouch";
        }
        return false;
    }

    /// <summary>
    /// True when any current touch began this frame; the loop stops at the first one found.
    /// </summary>
    public bool GetTouch()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                if (t.phase == TouchPhase.Began)
                {
                    isTouched = true;
                    break;
                }
                else
                {
                    isTouched = false;
                }
            }
            return isTouched;
        }
        else
        {
            return isTouched = false;
        }
    }

    /// <summary>
    /// ResetJump(true) arms both jumps and ResetJump() disarms them; either way the sprite snaps to
    /// the last quarter-turn target.
    /// </summary>
    public void ResetJump(bool reset = false)
    {
        jump = reset;
        doubleJump = reset;
        mainChar.transform.localEulerAngles = new Vector3(0, 0, charRotateTemp);
    }
}
