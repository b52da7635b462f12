using UnityEngine;

public class Coal : MonoBehaviour {

	public bool onFire;
	private BoxCollider2D collision;
	private Animator anim;

	void Start () {
		anim = GetComponent<Animator> ();
		collision = GetComponent<BoxCollider2D> ();
	}

	void Update () {
		OnFire ();
		anim.SetBool ("burn", onFire);
	}

	/// <summary>
	/// Burning coal becomes a trigger, so the hero can enter it. Player treats touching a
	/// coal-layer trigger as surfing.
	/// </summary>
	void OnFire(){
		if (onFire) {
			collision.isTrigger = true;
		} else {
			collision.isTrigger = false;
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.CompareTag ("Bullet")) {
			onFire = true;
		}
	}

	/// <summary>
	/// Lit coal is a trigger, so coal touching it gets trigger contacts: it catches fire too.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.gameObject.layer == GC.coal) {
			onFire = true;
		}
	}

	/// <summary>
	/// Unlit coal catches fire from physical contact with any object on the coal layer.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.layer == GC.coal) {
			onFire = true;
		}
	}
}
