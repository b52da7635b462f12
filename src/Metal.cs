/*
 * Block that grows when bullets hit it and shrinks back over time. Each hit widens x by 1.3 and y
 * by 1.005 and resets the timer, unless the block is touching the gelo layer. Once timer exceeds
 * timeLarge, it undoes one step and halves the timer. It is tinted red while its scale differs
 * from the original.
 */
using UnityEngine;

public class Metal : MonoBehaviour {

	private int count;
	private float timer;
	public int timeLarge;
	private bool ice;

	private Animator anim;
	private SpriteRenderer sprite;
	private Vector3 originalScale;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer> ();
		anim = GetComponent<Animator> ();
		originalScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		Refresh ();

		if (transform.localScale == originalScale) {
			anim.SetBool ("burn", false);
			sprite.color = Color.white;
		} else {
			sprite.color = new Vector4 (1, 0.5f, 0.5f, 1f);
		}
	}

	void Refresh(){
		if (timer > timeLarge) {
			if (transform.localScale.x > originalScale.x) {
				transform.localScale = new Vector3 (transform.localScale.x / 1.3f, transform.localScale.y / 1.005f, transform.localScale.z);
				count--;
				timer = timer / 2;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		// The count <= 3 check allows hits at counts 0 through 3, so there can be up to four
		// growth steps, with x reaching about 1.3^4 ≈ 2.86 times its starting width.
		if (col.CompareTag ("Bullet") && count <= 3 && !ice) {
			timer = 0;
			anim.SetBool ("burn",true);
			transform.localScale = new Vector3 (transform.localScale.x * 1.3f, transform.localScale.y * 1.005f, transform.localScale.z);
			count++;
		}
	}

	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.layer == GC.gelo) {
			ice = false;
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.layer == GC.gelo) {
			ice = true;
		}
	}
}
