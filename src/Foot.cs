using UnityEngine;

public class Foot : MonoBehaviour {

	GameObject[] foot;

	// Use this for initialization
	void Start () {
		// Only Foot objects that exist at Start are covered, and each one needs a Collider2D.
		foot = GameObject.FindGameObjectsWithTag ("Foot");

		foreach (GameObject f in foot) {
			Physics2D.IgnoreCollision (GetComponent<Collider2D> (), f.GetComponent<Collider2D> ());
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
