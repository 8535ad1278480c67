/*
 * Spawns a level's pooled obstacles in order on a countdown. SetLevel picks the obstacle list for
 * ChangeWorld's world index, loads the per-obstacle delays and star flags from LevelDesign, and
 * rewinds. Update runs the timer only while the world can rotate and the game is not paused, and
 * stops spawning on game over or when the list runs out. Each spawn reactivates an obstacle at
 * this spawner, resets its children's score flags and scale, and tweens each child out to its
 * stored position.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnObstacles : MonoBehaviour {

    public static SpawnObstacles sobs;

    public GameObject spawnPosParent;

    public GameObject world;

    public List<GameObject> levelObstacles = new List<GameObject>();
    List<float> levelTimes = new List<float>();
    List<bool> levelStars = new List<bool> ();

    int obsIndex;
    float tempTimer;

    void Awake ()
    {
        sobs = this;
    }

    public void SetLevel ()
    {
        // An index with no case keeps the previous obstacle list, while times and stars are still
        // read for that index.
        switch (ChangeWorld.change.worldIndex) {
        case (int)LevelEnum.Levels.MountainHut:
                levelObstacles = LevelDesign.ld.Get_Level_1_Obstacles();
            break;

        case (int)LevelEnum.Levels.SylvanDesert:
                levelObstacles = LevelDesign.ld.Get_Level_2_Obstacles();
            break;

        case (int)LevelEnum.Levels.ColourPalette:
                levelObstacles = LevelDesign.ld.Get_Level_3_Obstacles();
            break;

        case (int)LevelEnum.Levels.SuperCity:
                levelObstacles = LevelDesign.ld.Get_Level_4_Obstacles();
            break;

        case (int)LevelEnum.Levels.MountainPass:
                levelObstacles = LevelDesign.ld.Get_Level_5_Obstacles();
            break;

        case (int)LevelEnum.Levels.SandyOasis:
                levelObstacles = LevelDesign.ld.Get_Level_6_Obstacles();
            break;

        default:break;
        }

        levelTimes = LevelDesign.ld.tempFloatList [ChangeWorld.change.worldIndex];
        levelStars = LevelDesign.ld.tempBoolList [ChangeWorld.change.worldIndex];

        // The time list needs at least one entry; its first delay starts the countdown.
        tempTimer = levelTimes[0];
        obsIndex = 0;
    }

    public void DestroyActiveObstacles ()
    {
        // Every active child of spawnPosParent must carry EnemyClass.
        for (int i = 0; i < spawnPosParent.transform.childCount; i++) {
            if (spawnPosParent.transform.GetChild (i).gameObject.activeInHierarchy) {
                spawnPosParent.transform.GetChild (i).GetComponent<EnemyClass> ().DestroyObstacle ();
            }
        }
    }

    void Update ()
    {
        if (!GameController.gc.gameover && obsIndex < levelObstacles.Count) {
            if (GameController.gc.canRotate && !GameController.gc.pause)
                tempTimer -= Time.deltaTime;
            
            if (tempTimer <= 0) {
                SpawnObstacle ();
            }
        }
    }

    void SpawnObstacle ()
    {
        GameObject go = levelObstacles [obsIndex];

        go.SetActive (true);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.eulerAngles = new Vector3 (0f, 0f, world.transform.rotation.z);

        go.GetComponent<EnemyClass> ().SetStar (levelStars[obsIndex]);

        go.transform.position = this.transform.position;
        for (int i = 0; i < go.transform.childCount; i++) {
            // Children start stacked at (0, 1.45) and tween to childPos 0.2 s apart. childPos and
            // childScale are indexed by child order.
            go.transform.GetChild (i).localPosition = new Vector2 (0f, 1.45f);
            if (go.transform.GetChild (i).GetComponent<ScoreClass> () != null) {
                // Clearing both flags lets ScoreTrigger score this reused obstacle again.
                go.transform.GetChild (i).GetComponent<ScoreClass> ().isScoreUp = false;
                go.transform.GetChild (i).GetComponent<ScoreClass> ().onDestroy = false;
            }

            Go.killAllTweensWithTarget (go.transform.GetChild (i));
            go.transform.GetChild (i).localScale = go.GetComponent<EnemyClass> ().childScale [i];

            Go.to (go.transform.GetChild (i), 1.0f, new GoTweenConfig ().localPosition (go.GetComponent<EnemyClass> ().childPos [i], false).setDelay (i * 0.2f).setEaseType (GoEaseType.BackInOut));
        }

        obsIndex++;
        if (obsIndex < levelObstacles.Count)
            tempTimer = levelTimes [obsIndex];

        // A following delay of zero or less spawns the next obstacle in the same frame by
        // recursion: for example, delays 0 and 0 spawn two at once.
        if (obsIndex < levelObstacles.Count && tempTimer <= 0)
            SpawnObstacle ();
    }
}
