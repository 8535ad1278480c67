/*
 * Holds obstacle prefabs, times and star flags for six levels, and builds each level's obstacle
 * pool on demand. OnEnable sets the static handle and gathers the six time lists and six star
 * lists into tempFloatList and tempBoolList, in level order. Initialize replaces
 * GameMaster.worldsStar with the inspector star lists and saves. Checking merges saved stars back
 * in, keeping the inspector list for any level whose saved length differs. Each
 * Get_Level_N_Obstacles call instantiates that level's prefabs once under
 * SpawnObstacles.sobs.spawnPosParent and returns the same pooled list on every later call.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDesign : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in OnEnable.
    /// </summary>
    public static LevelDesign ld;

    /// <summary>
    /// Per-level flags, set once that level's pool exists, so each pool is instantiated only once.
    /// </summary>
    bool isPooled_lvl_1, isPooled_lvl_2, isPooled_lvl_3, isPooled_lvl_4, isPooled_lvl_5, isPooled_lvl_6;
    /// <summary>
    /// Entries 0 to 5 hold Level_1_Time to Level_6_Time in order, filled by OnEnable; the inner
    /// lists are the same list objects, not copies.
    /// </summary>
    public List<List<float>> tempFloatList = new List<List<float>>();
    /// <summary>
    /// Same layout for the Stared lists; Checking swaps entries for saved lists and then hands this
    /// outer list to GameMaster.worldsStar.
    /// </summary>
    public List<List<bool>> tempBoolList = new List<List<bool>>();

    [Header("Level 1 _ Earth")]
    public List<GameObject> level_1_Obstacles = new List<GameObject>();
    /// <summary>
    /// Filled by Get_Level_1_Obstacles; position i holds the instance of level_1_Obstacles[i].
    /// </summary>
    private List<GameObject> level_1_Pooled_Obstacles = new List<GameObject>();
    public List<float> Level_1_Time = new List<float>();
    public List<bool> Level_1_Stared = new List<bool>();

    [Header("Level 2 _ Moon")]
    public List<GameObject> level_2_Obstacles = new List<GameObject>();
    private List<GameObject> level_2_Pooled_Obstacles = new List<GameObject>();
    public List<float> Level_2_Time = new List<float>();
    public List<bool> Level_2_Stared = new List<bool>();

    [Header("Level 3 _ CandyLand")]
    public List<GameObject> level_3_Obstacles = new List<GameObject>();
    private List<GameObject> level_3_Pooled_Obstacles = new List<GameObject>();
    public List<float> Level_3_Time = new List<float>();
    public List<bool> Level_3_Stared = new List<bool>();

    [Header("Level 4 _ Ice")]
    public List<GameObject> level_4_Obstacles = new List<GameObject>();
    private List<GameObject> level_4_Pooled_Obstacles = new List<GameObject>();
    public List<float> Level_4_Time = new List<float>();
    public List<bool> Level_4_Stared = new List<bool>();

    [Header("Level 5 _ NewTech")]
    public List<GameObject> level_5_Obstacles = new List<GameObject>();
    private List<GameObject> level_5_Pooled_Obstacles = new List<GameObject>();
    public List<float> Level_5_Time = new List<float>();
    public List<bool> Level_5_Stared = new List<bool>();

    [Header("Level 6 _ UnderConstruction")]
    public List<GameObject> level_6_Obstacles = new List<GameObject>();
    private List<GameObject> level_6_Pooled_Obstacles = new List<GameObject>();
    public List<float> Level_6_Time = new List<float>();
    public List<bool> Level_6_Stared = new List<bool>();

    private void OnEnable()
    {
        ld = this;

        // Order matters: entry i must be level i+1, because Checking pairs these entries with
        // GameMaster.worldsStar by position and GetLevelObstacleCount uses the same 0-based
        // numbering.
        tempFloatList.Add(Level_1_Time); tempBoolList.Add(Level_1_Stared);
        tempFloatList.Add(Level_2_Time); tempBoolList.Add(Level_2_Stared);
        tempFloatList.Add(Level_3_Time); tempBoolList.Add(Level_3_Stared);
        tempFloatList.Add(Level_4_Time); tempBoolList.Add(Level_4_Stared);
        tempFloatList.Add(Level_5_Time); tempBoolList.Add(Level_5_Stared);
        tempFloatList.Add(Level_6_Time); tempBoolList.Add(Level_6_Stared);
    }

    public void Initialize()
    {
        // Resets the saved star layout to the inspector defaults; the lists are added by
        // reference, so writing GameMaster.worldsStar[i][j] also changes Level_(i+1)_Stared.
        GameMaster.worldsStar = new List<List<bool>>();

        GameMaster.worldsStar.Add(Level_1_Stared);
        GameMaster.worldsStar.Add(Level_2_Stared);
        GameMaster.worldsStar.Add(Level_3_Stared);
        GameMaster.worldsStar.Add(Level_4_Stared);
        GameMaster.worldsStar.Add(Level_5_Stared);
        GameMaster.worldsStar.Add(Level_6_Stared);

        // Persists the fresh layout at once.
        GameMaster.gameMaster.Save();
    }

    public void Checking()
    {
        // The loop is bounded by the saved data's count, so tempBoolList needs at least that many
        // entries; one OnEnable gives it six.
        for (int i = 0; i < GameMaster.worldsStar.Count; i++)
        {
            // Saved flags replace a level's defaults only when the lengths match; for example, a
            // save holding 4 flags for a level that now has 5 leaves that level's 5 inspector
            // flags in place.
            if (tempBoolList[i].Count == GameMaster.worldsStar[i].Count)
            {
                tempBoolList[i] = GameMaster.worldsStar[i];
            }
        }

        // From here GameMaster.worldsStar refers to tempBoolList itself, so both names share one
        // outer list.
        GameMaster.worldsStar = tempBoolList;
    }

    public List<GameObject> Get_Level_1_Obstacles()
    {
        // The first call builds the pool; later calls return the same list, so every caller shares
        // the pooled objects.
        if (!isPooled_lvl_1)
        {
            GameObject go;
            for (int i = 0; i < level_1_Obstacles.Count; i++)
            {
                // Needs SpawnObstacles.sobs to be set; each copy starts at the spawn parent's
                // position and rotation and becomes its child.
                go = Instantiate(level_1_Obstacles[i], SpawnObstacles.sobs.spawnPosParent.transform.position, SpawnObstacles.sobs.spawnPosParent.transform.rotation, SpawnObstacles.sobs.spawnPosParent.transform);
                level_1_Pooled_Obstacles.Add(go);
                // Stores the prefab index on the copy; a prefab without an EnemyClass component
                // makes this line throw.
                go.GetComponent<EnemyClass>().objIndex = i;
                // Pooled copies start inactive, and activating them is left to the caller.
                go.SetActive(false);
            }
            isPooled_lvl_1 = true;
        }
        return level_1_Pooled_Obstacles;
    }

    public List<GameObject> Get_Level_2_Obstacles()
    {
        if (!isPooled_lvl_2)
        {
            GameObject go;
            for (int i = 0; i < level_2_Obstacles.Count; i++)
            {
                go = Instantiate(level_2_Obstacles[i], SpawnObstacles.sobs.spawnPosParent.transform.position, SpawnObstacles.sobs.spawnPosParent.transform.rotation, SpawnObstacles.sobs.spawnPosParent.transform);
                level_2_Pooled_Obstacles.Add(go);
                go.GetComponent<EnemyClass>().objIndex = i;
                go.SetActive(false);
            }
            isPooled_lvl_2 = true;
        }
        return level_2_Pooled_Obstacles;
    }

    public List<GameObject> Get_Level_3_Obstacles()
    {
        if (!isPooled_lvl_3)
        {
            GameObject go;
            for (int i = 0; i < level_3_Obstacles.Count; i++)
            {
                go = Instantiate(level_3_Obstacles[i], SpawnObstacles.sobs.spawnPosParent.transform.position, SpawnObstacles.sobs.spawnPosParent.transform.rotation, SpawnObstacles.sobs.spawnPosParent.transform);
                level_3_Pooled_Obstacles.Add(go);
                go.GetComponent<EnemyClass>().objIndex = i;
                go.SetActive(false);
            }
            isPooled_lvl_3 = true;
        }
        return level_3_Pooled_Obstacles;
    }

    public List<GameObject> Get_Level_4_Obstacles()
    {
        if (!isPooled_lvl_4)
        {
            GameObject go;
            for (int i = 0; i < level_4_Obstacles.Count; i++)
            {
                go = Instantiate(level_4_Obstacles[i], SpawnObstacles.sobs.spawnPosParent.transform.position, SpawnObstacles.sobs.spawnPosParent.transform.rotation, SpawnObstacles.sobs.spawnPosParent.transform);
                level_4_Pooled_Obstacles.Add(go);
                go.GetComponent<EnemyClass>().objIndex = i;
                go.SetActive(false);
            }
            isPooled_lvl_4 = true;
        }
        return level_4_Pooled_Obstacles;
    }

    public List<GameObject> Get_Level_5_Obstacles()
    {
        if (!isPooled_lvl_5)
        {
            GameObject go;
            for (int i = 0; i < level_5_Obstacles.Count; i++)
            {
                go = Instantiate(level_5_Obstacles[i], SpawnObstacles.sobs.spawnPosParent.transform.position, SpawnObstacles.sobs.spawnPosParent.transform.rotation, SpawnObstacles.sobs.spawnPosParent.transform);
                level_5_Pooled_Obstacles.Add(go);
                go.GetComponent<EnemyClass>().objIndex = i;
                go.SetActive(false);
            }
            isPooled_lvl_5 = true;
        }
        return level_5_Pooled_Obstacles;
    }

    public List<GameObject> Get_Level_6_Obstacles()
    {
        if (!isPooled_lvl_6)
        {
            GameObject go;
            for (int i = 0; i < level_6_Obstacles.Count; i++)
            {
                go = Instantiate(level_6_Obstacles[i], SpawnObstacles.sobs.spawnPosParent.transform.position, SpawnObstacles.sobs.spawnPosParent.transform.rotation, SpawnObstacles.sobs.spawnPosParent.transform);
                level_6_Pooled_Obstacles.Add(go);
                go.GetComponent<EnemyClass>().objIndex = i;
                go.SetActive(false);
            }
            isPooled_lvl_6 = true;
        }
        return level_6_Pooled_Obstacles;
    }

    /// <summary>
    /// Maps 0-based indices 0 to 5 to levels 1 to 6 and returns the prefab count, which also equals
    /// the pool size once it is built; any other index logs and returns 100.
    /// </summary>
    public int GetLevelObstacleCount(int ind)
    {
        switch (ind)
        {
            case 0:
                return level_1_Obstacles.Count;

            case 1:
                return level_2_Obstacles.Count;

            case 2:
                return level_3_Obstacles.Count;

            case 3:
                return level_4_Obstacles.Count;

            case 4:
                return level_5_Obstacles.Count;

            case 5:
                return level_6_Obstacles.Count;

            default:
                Debug.Log("Nothing");
                return 100;
        }
    }
}
