/*
 * Merges a fixed set of six world definitions into the saved GameMaster.worlds list. CreateWorlds
 * fills a scratch list, and each world's star count comes from its LevelDesign star list. Checking
 * updates saved worlds that have the same levelIndex, appends any missing ones, and removes saved
 * worlds that match no definition. OnStartGame runs these steps in order, then clears the scratch
 * list and saves, so the persisted world list always follows the definitions coded here.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitializeWorlds : MonoBehaviour {
    /// <summary>
    /// Scratch list; it is filled by CreateWorlds, read by Checking and cleared by
    /// DestroyAllWorlds.
    /// </summary>
    public List<WorldClass> worlds = new List<WorldClass>();    //worlds
    public static InitializeWorlds initWorld;

    void OnEnable()
    {
        // GameMaster.Load calls OnStartGame through this reference, so this component must be
        // enabled first.
        initWorld = this;
    }

    public void OnStartGame()     //Calls for initialization method
    {
        CreateWorlds();
        Checking();
        DestroyAllWorlds();
        // Persists the merged world list at once, so the save matches the current definitions.
        GameMaster.gameMaster.Save();
    }

    public List<WorldClass> Initialize()  //For level design editing only "Do not delete
    {
        // Returns the scratch list itself, which is empty again once OnStartGame has finished.
        return worlds;
    }

    void DestroyAllWorlds()     //Reset created worldss
    {
        worlds.Clear();
    }

    void CreateWorlds()     //Create worlds
    {
        // The fourth argument is the number of true entries in that level's star list. The fifth
        // argument runs from 0 to 5 and is the levelIndex that Checking matches saved worlds on.
        WorldClass w1 = new WorldClass("earth", 0, 0, LevelStarCount(LevelDesign.ld.Level_1_Stared), 0, true, false, false, false, -50, 3.2f);
        WorldClass w2 = new WorldClass("moon", 10, 0, LevelStarCount(LevelDesign.ld.Level_2_Stared), 1, false, false, false, false, -50, 3.2f);
        WorldClass w3 = new WorldClass("candyLand", 30, 0, LevelStarCount(LevelDesign.ld.Level_3_Stared), 2, false, false, false, false, -50, 3.2f);
        WorldClass w4 = new WorldClass("coldIce", 50, 0, LevelStarCount(LevelDesign.ld.Level_4_Stared), 3, false, false, false, false, -50, 3.2f);
        WorldClass w5 = new WorldClass("newTech", 70, 0, LevelStarCount(LevelDesign.ld.Level_5_Stared), 4, false, false, false, false, -50, 3.2f);
        WorldClass w6 = new WorldClass("underConstruction", -1, 0, LevelStarCount(LevelDesign.ld.Level_6_Stared), 5, false, true, false, false, -50, 3.2f);

        worlds.Add(w1);
        worlds.Add(w2);
        worlds.Add(w3);
        worlds.Add(w4);
        worlds.Add(w5);
        worlds.Add(w6);

    }

    /// <summary>
    /// Returns how many entries are true; for example, {true, false, true} gives 2, and an empty
    /// list gives 0.
    /// </summary>
    int LevelStarCount(List<bool> stared)       //Counts the collected stars of a level
    {
        int count = 0;
        for (int i=0;i<stared.Count;i++)
        {
            if(stared[i])
            {
                count++;
            }
        }

        return count;
    }

    void Checking()      //Create Worlds
    {
        bool equal_Found;
        // The count is taken before the loop, so worlds appended during the loop are not scanned
        // again in later iterations.
        int count = GameMaster.worlds.Count;

        //This method will create worlds from getting levels

        for (int i = 0; i < worlds.Count; i++)
        {
            equal_Found = false;
            for (int j=0;j<count;j++)
            {
                // Every saved world with a matching levelIndex is updated, duplicates included.
                // Only the six listed properties are overwritten; any other state of the saved
                // world is kept.
                if (GameMaster.worlds[j].levelIndex == worlds[i].levelIndex)
                {
                    if(GameMaster.worlds[j].neededStarToOpen != worlds[i].neededStarToOpen)
                    {
                        GameMaster.worlds[j].neededStarToOpen = worlds[i].neededStarToOpen;
                    }
                    if(GameMaster.worlds[j].name != worlds[i].name)
                    {
                        GameMaster.worlds[j].name = worlds[i].name;
                    }
                    if(GameMaster.worlds[j].commingSoon != worlds[i].commingSoon)
                    {
                        GameMaster.worlds[j].commingSoon = worlds[i].commingSoon;
                    }
                    if(GameMaster.worlds[j].maxStar != worlds[i].maxStar)
                    {
                        GameMaster.worlds[j].maxStar = worlds[i].maxStar;
                    }
                    if(GameMaster.worlds[j].rotSpeed != worlds[i].rotSpeed)
                    {
                        GameMaster.worlds[j].rotSpeed = worlds[i].rotSpeed;
                    }
                    if(GameMaster.worlds[j].gravity != worlds[i].gravity)
                    {
                        GameMaster.worlds[j].gravity = worlds[i].gravity;
                    }

                    equal_Found = true;
                }
            }

            if (!equal_Found)
            {
                // The definition object itself is appended, so clearing the scratch list later
                // does not remove it from GameMaster.worlds.
                GameMaster.worlds.Add(worlds[i]);
            }
        }

        //If there are worlds that is in the save file but not exists in C.S.,

        if (GameMaster.worlds.Count > worlds.Count)
        {
            // Each pass removes the last saved world whose levelIndex matches no definition, or
            // the last entry if all indexes match. For example, seven saved worlds that include a
            // levelIndex of 9 shrink to six once that entry is removed.
            while (GameMaster.worlds.Count > worlds.Count)      //Delete all worlds that is not exists in C.S.
            {
                int gone = GameMaster.worlds.FindLastIndex(w => !worlds.Exists(c => c.levelIndex == w.levelIndex));
                GameMaster.worlds.RemoveAt(gone >= 0 ? gone : GameMaster.worlds.Count - 1);
            }
        }
    }
}
