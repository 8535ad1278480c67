/*
 * Reacts when a collider whose tag equals tagName enters this trigger: it signals game over
 * through the shared GameController and punch-tweens the collider's transform towards 1.6 times
 * its x and y scale.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour
{
    public string tagName;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == tagName)
        {
            GameController.gc.GameOverTrigger(true);
            Vector3 temp = new Vector3(col.transform.localScale.x * 1.6f, col.transform.localScale.y * 1.6f, col.transform.localScale.z);
            FindParent(col.gameObject);
            Go.to(col.transform, 1f, new GoTweenConfig().scale(temp, false).setEaseType(GoEaseType.Punch));
        }
    }

    private string FindParent(GameObject go)
    {
        // Walks up the parents until one's name before the first underscore is "Obj", such as
        // "Obj_Spike", and returns that parent's name.
        string[] tempName = go.transform.parent.name.Split('_');
        if (tempName[0] == "Obj")
        {
            return go.transform.parent.name;
        }
        else
        {
            return FindParent(go.transform.parent.gameObject);
        }
    }
}
