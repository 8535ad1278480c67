/*
 * Holds the selectable characters and applies the current one to the player sprite and its
 * particle trail. Awake sorts the list by friendValue, so lookups and the fallback work on that
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterCustomControl : MonoBehaviour
{
	public static CharacterCustomControl ccc; 

	public GameObject characterSprite;
	public ParticleSystem charParticle;

	public FriendsClass myFriend;

	[Header("Characters list")]
	public List<GameObject> characters;

	void Awake()
	{
		ccc = this;

        bool called;
        // Bubble sort, ascending by friendValue, repeated until a pass makes no swap; [3,1,2]
        // becomes [1,2,3] after one swapping pass and one clean pass. Equal values keep their
        // order.
        do {
            called = false;
            for (int i = 0; i < characters.Count - 1; i++)
            {
                if (characters[i].GetComponent<FriendsClass>().friendValue >
                    characters[i + 1].GetComponent<FriendsClass>().friendValue)
                {
                    GameObject tempGO = characters[i + 1];
                    characters[i + 1] = characters[i];
                    characters[i] = tempGO;

                    called = true;
                }
            }
        } while (called);
	}	

	public void PrepairCharacter()
	{
		myFriend = CharacterInformation(GameMaster.currentCharName);

        characterSprite.GetComponent<SpriteRenderer>().sprite = myFriend.friendSprite;

		// Particles start with a random colour between the friend's two colours and a random size
		// from 0.01 to 0.05.
		ParticleSystem.MainModule pMain = charParticle.main;
        pMain.startColor = new ParticleSystem.MinMaxGradient(myFriend.primaryColor, myFriend.secondaryColor);
        pMain.startSize = new ParticleSystem.MinMaxCurve(0.01f, 0.05f);
	}

	public FriendsClass CharacterInformation(FriendNameEnum.Friends fName)
	{
		for (int i = 0; i < characters.Count; i++)
		{
			if (characters[i].GetComponent<FriendsClass>().friendName == fName)
			{
				return characters[i].GetComponent<FriendsClass>();
			}
		}

		// No match falls back to the first entry, which has the lowest friendValue after the sort;
		// an empty list throws here.
		return characters[0].GetComponent<FriendsClass>();
	}
}
