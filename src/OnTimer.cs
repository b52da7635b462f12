using UnityEngine;

public class OnTimer : MonoBehaviour {

	private float timer;
	public float time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys the object once more than time seconds have passed since its first Update.
		timer += Time.deltaTime;

		if (timer > time) {
			Destroy (this.gameObject);
		}
	}
}
