/*
 * Each frame moves this object to objToFollow's x and y while keeping its own z.
 */
using UnityEngine;

public class UIObjectFollower : MonoBehaviour {

    public GameObject objToFollow;


    Vector3 pos;
	void Update () {
        pos = new Vector3(objToFollow.transform.position.x, objToFollow.transform.position.y, this.transform.position.z);
        this.transform.position = pos;
	}
}
