/*
 * Projectile that removes itself when it touches the metal or wood layer, or an object tagged
 * Ground or Wall. It spawns a HitMarker on Ground, Wall and "Inimigo" hits, and destroys itself
 * after more than 2.5 seconds spent off-screen.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	private float timer;
	private bool timerActive;

	public GameObject HitMarker;

	// Use this for initialization
	void Start () {
	}

	void Update(){
		// The off-screen timer goes back to zero whenever the bullet becomes visible again, so
		// only an unbroken 2.5 s stretch off-screen destroys it.
		if (timerActive) {
			timer += Time.deltaTime;
		} else {
			timer = 0f;
		}

		if (timer > 2.5f) {
			Destroy (this.gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D col){

		if (col.gameObject.layer == GC.metal) {
			Destroy (this.gameObject);
		}else if (col.gameObject.layer == GC.wood) {
			Destroy (this.gameObject);
		}

		if(col.gameObject.CompareTag("Ground") || col.gameObject.CompareTag("Wall")){
			Instantiate(HitMarker, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);

			Destroy (this.gameObject);
		}else if(col.gameObject.CompareTag("Inimigo")){
			Instantiate(HitMarker, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
		}
	}

	void OnBecameInvisible(){
		timerActive = true;
	}

	void OnBecameVisible(){
		timerActive = false;
	}

	public void colDestroy(){
		Destroy (this.gameObject);
	}
}
