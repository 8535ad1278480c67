/*
 * Shows or hides the rocket object for the selected world, keeping one launched flag per world.
 * ChangeShip stores the world and calls CheckAstro, which first shrinks the rocket. When the
 * shrink ends, the rocket stays disabled, or it gets that world's sprite and tint and grows back.
 * FireTheEngine starts the launch and marks the world, so later checks hide its rocket.
 */
using System.Collections.Generic;
using UnityEngine;

public class AstroManager : MonoBehaviour
{
    public static AstroManager am;

    public GameObject ship;
    public GameObject astro;

    private int world;
    public Color closeColor;

    /// <summary>
    /// One flag per entry in GameMaster.worlds at Awake time, so world must stay below that count.
    /// </summary>
    private List<bool> isBehind = new List<bool>();
    public List<Sprite> rocketMats = new List<Sprite>();


    private void Awake()
    {
        am = this;

        for (int i = 0; i < GameMaster.worlds.Count; i++)
        {
            isBehind.Add(false);
        }
    }

    public void CheckAstro()
    {
        // Stopping running tweens keeps an older grow tween from finishing after a newer shrink.
        Go.killAllTweensWithTarget(astro.transform);

        // Hidden when this world's rocket has already flown or the world now shown by ChangeWorld
        // is marked commingSoon.
        if (isBehind[world] || GameMaster.worlds[ChangeWorld.change.worldIndex].commingSoon)
        {
            Go.to(astro.transform, 0.4f, new GoTweenConfig()
                .scale(0f)
                .onComplete(new System.Action<AbstractGoTween>(AtEndDisable))
                .setEaseType(GoEaseType.CircIn));
        }
        else
        {
            Go.to(astro.transform, 0.4f, new GoTweenConfig()
                .scale(0f)
                .onComplete(new System.Action<AbstractGoTween>(AtEndEnable))
                .setEaseType(GoEaseType.CircIn));
        }
    }

    public bool IsFlied()
    {
        return isBehind[world];
    }

    private void AtEndDisable(object obj)
    {
        astro.SetActive(false);
    }

    private void AtEndEnable(object obj)
    {
        ship.GetComponent<SpriteRenderer>().sprite = SetRocketSprite();

        // Full colour when WorldStarCheck passes; otherwise the closeColor tint.
        if (ChangeWorld.change.WorldStarCheck())
        {
            ship.GetComponent<SpriteRenderer>().color = Color.white;
        }
        else
        {
            ship.GetComponent<SpriteRenderer>().color = closeColor;
        }

        astro.SetActive(true);

        Go.to(astro.transform, 0.5f, new GoTweenConfig()
                .scale(1f)
                .setEaseType(GoEaseType.CircOut));
    }


    public void FireTheEngine(int worldIndex)
    {
        astro.GetComponent<AstroUFO>().FireEngine();

        isBehind[worldIndex] = true;
    }

    public void ChangeShip(int worldIndex)
    {
        world = worldIndex;

        CheckAstro();
    }

    /// <summary>
    /// Matches the world index as text against sprite names, so world 2 picks a sprite named "2";
    /// with no match it falls back to the first sprite.
    /// </summary>
    private Sprite SetRocketSprite()
    {
        for (int i = 0; i < rocketMats.Count; i++)
        {
            if (world.ToString() == rocketMats[i].name)
            {
                return rocketMats[i];
            }
        }

        return rocketMats[0];
    }
}
