/*
 * Plays the rocket launch: sound and both particle systems start at once. After a one-second delay
 * the ship tweens 20 units up over two seconds. At the end this object deactivates and the ship
 * returns to its local origin for the next show.
 */
using UnityEngine;

public class AstroUFO : MonoBehaviour
{
    public GameObject ship;
    public GameObject particleSys;
    public GameObject smokePart;

    private AudioSource audioSrc;

    void Start()
    {
        audioSrc = gameObject.GetComponent<AudioSource>();
    }

    public void FireEngine()
    {
        GetComponent<AudioManager>().PlayMusic();

        particleSys.GetComponent<ParticleSystem>().Play();

        smokePart.GetComponent<ParticleSystem>().Play();

        Go.to(ship.transform, 2f, new GoTweenConfig()
            .localPosition(new Vector2(0f, 20f)).setDelay(1f)
            .onComplete(new System.Action<AbstractGoTween>(AtEnd))
            .setEaseType(GoEaseType.CubicIn));
    }

    private void AtEnd(object obj)
    {
        gameObject.SetActive(false);

        ship.transform.localPosition = Vector2.zero;
    }
}
