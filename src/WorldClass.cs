/*
 * Holds one world's settings and progress. It is [Serializable] with public fields so Unity's
 * serializer can write and read every value here.
 */
using UnityEngine;
using System;

// this class used for read and write between Json data and game's world data
[Serializable]
public class WorldClass
{
    public string name;
    public int neededStarToOpen;
    public int collectedStar;
    public int maxStar;
    public int levelIndex;
    public int bestScore;
    public int lastScore;
    public bool isPlayed;
    public bool commingSoon;
    public bool conquered;
    public bool completeStars;
    public float rotSpeed;
    public float gravity;
    public int attempt;

    /// <summary>
    /// The continued argument fills commingSoon. bestScore and lastScore start at 0, and attempt is
    /// not set here, so it keeps its default of 0.
    /// </summary>
    public WorldClass(string nm, int openStar, int collected, int max, int lvlindex, bool played, bool continued, bool isConquered, bool isStarsComplete, float speed, float grav)
    {
        this.name = nm;
        this.neededStarToOpen = openStar;
        this.collectedStar = collected;
        this.maxStar = max;
        this.levelIndex = lvlindex;
        this.bestScore = 0;
        this.lastScore = 0;
        this.isPlayed = played;
        this.commingSoon = continued;
        this.conquered = isConquered;
        this.completeStars = isStarsComplete;
        this.rotSpeed = speed;
        this.gravity = grav;
    }
}
