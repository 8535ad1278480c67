/*
 * A trigger zone that pauses play and shows a jump prompt. It works in one of three modes: jump,
 * dJump, or neither flag set, in which case it also depends on doubleJumpTutorial. When enabled,
 * it turns off its own collider if the matching tutorial flag is already cleared. Entering the
 * zone calls PauseTheGame(true, false) and shows the bubble. The next touch or Space press calls
 * PauseTheGame(true, false) again, performs the jump and, in the jump and dJump modes, clears the
 * flag and restores jump access, which Handicab withholds while either flag is on. onTut and done
 * limit each activation to one prompt.
 */
using UnityEngine;

public class JumpTutorial : MonoBehaviour
{
    public bool jump = false;
    public bool dJump = false;
    bool onTut = false;
    bool done = false;
    public GameObject text; //For bubble animation if possible

    private void OnEnable()
    {
        if (jump && !GameMaster.jumpTutorial)
        {
            //If player moved on this object after completing the tutorial
            GetComponent<BoxCollider2D>().enabled = false;
        }
        else if(dJump || (!jump && !dJump))
        {
            // The dJump mode and the mode with neither flag set both key on doubleJumpTutorial.
            if(!GameMaster.doubleJumpTutorial)
            {
                GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        // The state is reset every time the object is enabled, so a reused zone can prompt again.
        text.SetActive(false);
        onTut = false;
        done = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player" && !onTut)
        {
            if((GameMaster.jumpTutorial && jump) || (GameMaster.doubleJumpTutorial && dJump) || (GameMaster.doubleJumpTutorial && !jump && !dJump))
            {
                GameController.gc.PauseTheGame(true, false);
                text.SetActive(true);
                onTut = true;
            }
        }
    }

    void Update()
    {
        // This check runs every frame; the onTut and done guard limits the effect to one press per
        // prompt.
        if (CharacterMovement.cm.GetTouch() || Input.GetKeyDown(KeyCode.Space))
        {
            if(onTut && !done)
            {
                //When the player pressd the spacebar, bubble will be gone. Depends on what the object type it is
                if(jump)
                {
                    GameController.gc.PauseTheGame(true, false);
                    CharacterMovement.cm.Jump();
                    GameMaster.jumpTutorial = false;
                    // After the jump tutorial, only single jumping is granted; the dJump branch
                    // grants both.
                    CharacterMovement.cm.SetJumpAccess(true, false);
                }
                else if(dJump)
                {
                    GameController.gc.PauseTheGame(true, false);
                    CharacterMovement.cm.DoubleJump();
                    GameMaster.doubleJumpTutorial = false;
                    CharacterMovement.cm.SetJumpAccess(true, true);
                }
                else
                {
                    // The mode with neither flag set jumps but leaves the tutorial flags and jump
                    // access unchanged.
                    GameController.gc.PauseTheGame(true, false);
                    CharacterMovement.cm.Jump();
                }

                CharacterMovement.cm.ResetJump(false);
                text.SetActive(false);
                done = true;
            }
        }
    }
}
