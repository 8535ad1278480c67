using UnityEngine;

public class Handicab : MonoBehaviour
{
    public bool forceToHandicap = false;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            if (GameMaster.jumpTutorial || GameMaster.doubleJumpTutorial)
            {
                //It's to prevent player to pass this object without tutorial notification
                CharacterMovement.cm.SetJumpAccess(false, false);
            }
            else if (forceToHandicap)
            {
                CharacterMovement.cm.SetJumpAccess(false, false);
            }
        }
    }
}
