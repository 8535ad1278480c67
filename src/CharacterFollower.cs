using UnityEngine;

public class CharacterFollower : MonoBehaviour {

    public GameObject mainCharacter;
	
	// Update is called once per frame
	void Update ()
    {
        if (mainCharacter.activeInHierarchy)
        {
            transform.position = mainCharacter.transform.position;
        }
    }
}
