/*
 * Each time the object is enabled, it restores the sprite's color and scale from Awake, then gives
 * the Rigidbody2D a doubled random impulse: x is an int of 1, 2 or 3, and y is 0.5 to 1.
 */
using UnityEngine;

public class RandomForce : MonoBehaviour {

	Rigidbody2D rd;


	Color firstColor;
	Vector2 startSize;

	void Awake ()
	{
		rd = gameObject.GetComponent<Rigidbody2D> ();
		firstColor = GetComponent<SpriteRenderer> ().color;
		startSize = transform.localScale;
	} 

	void OnEnable ()
	{
		GetComponent<SpriteRenderer> ().color = firstColor;
		transform.localScale = startSize;
		Vector2 rnd = new Vector3 (Random.Range(1,4), Random.Range(0.5f,1f));
		rd.AddForce (rnd * 2, ForceMode2D.Impulse);
	}
}
