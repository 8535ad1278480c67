using UnityEngine;

public class GetStar : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            //If the star's touched by player, get a star
            GameController.gc.OnGetStar(transform.position, gameObject);
            gameObject.SetActive(false);
        }
    }
}
