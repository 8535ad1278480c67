/*
 * Scatters and gathers the player's burst pieces. MakeBoom plays the boom sound and places each
 * piece at the player's position at scale 0.05, tinted at random with the current character's
 * primary or secondary colour. OnRestart tweens the pieces to the spawn position while shrinking
 * them, each 0.01 seconds after the one before. Each finished tween deactivates this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodSpawner : MonoBehaviour
{
    public List<SpriteRenderer> gos;

    public GameObject player;

    public void MakeBoom()
    {
        AudioLibrary.al.BoomSound();

        for (int i = 0; i < gos.Count; i++)
        {
            float rand = Random.value;

            if (rand >= 0.5f)
            {
                gos[i].color = CharacterCustomControl.ccc.myFriend.primaryColor;
            }
            else
            {
                gos[i].color = CharacterCustomControl.ccc.myFriend.secondaryColor;
            }

            gos[i].transform.localPosition = player.transform.position;
            gos[i].transform.localScale = new Vector2(0.05f, 0.05f);
        }
    }

    public void OnRestart()
    {
        for (int i = 0; i < gos.Count; i++)
        {
            Go.to(gos[i].transform, 0.8f, new GoTweenConfig()
                .localPosition(GameController.gc.spawnPosition)
                .scale(0f)
                .setDelay(i * 0.01f)
                .setEaseType(GoEaseType.BackIn)
                .onComplete(new System.Action<AbstractGoTween>(OnCompleteScalling)));
        }
    }

    void OnCompleteScalling(object obj)
    {
        gameObject.SetActive(false);
    }

}
