/*
 * Hero controller: reads input unless GC.dead is set, then updates wall-jump timing, animator
 * flags, death and damage. Life also acts as ammo and size. Each shot or hit costs one life and
 * shrinks the sprite by 1.1, pickups add two and double the scale, and checkpoints restore both
 * and save the respawn point. Collision callbacks keep groundCheck, onWall, wall and the static
 * mode up to date, and these select the movement rules.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	public int life;
	public float speedX;
	public float speedY;
	public float jumpStrength;
	public float speedShoot;

	private float horizontal;
	private float prevHorizontal;
	private float vertical;
	private float timerWall;
	/// <summary>
	/// noJump is cleared only on touching a Wall other than the last one left, so the same wall
	/// can't be jumped from twice in a row.
	/// </summary>
	private bool noJump = true;
	private bool onWall;
	private bool groundCheck;
	private bool isLeft;

	public Animator anim;
	private GC Gc;

	public GameObject bulletH;
	public GameObject bulletV;
	private GameObject wall;

	public bool ableLosHP = true;

	public bool damag;

	public Vector3 originalScale;

	private GameObject[] foot;
	 
	private Rigidbody2D bodyR;

	public static HeroState mode;

	// Use this for initialization
	void Start () {
		originalScale = transform.localScale;
		anim = GetComponent<Animator> ();
		bodyR = GetComponent<Rigidbody2D> ();
		Gc = FindObjectOfType (typeof(GC)) as GC;
		foot = GameObject.FindGameObjectsWithTag ("Foot");

		foreach (GameObject f in foot) {
			Physics2D.IgnoreCollision (gameObject.GetComponent<Collider2D>(), f.GetComponent<Collider2D>());
		}
	}

	// Update is called once per frame
	void Update () {
		if (!GC.dead) {
			Controls ();
		}
		WallJump ();
		Animation ();
		LifeCheck ();
		takingDan ();
	}

	void LifeCheck(){
		// The !GC.dead guard makes this fire once per death; respw clears dead after refilling
		// life.
		if (life <= 0 && !GC.dead) {
			anim.SetBool ("death", true);
			Gc.StartCoroutine ("respw");
			GC.dead = true;

			GameObject.Find ("Fade").GetComponent<Fade> ().StartCoroutine ("fadeIn");
		} else if (life > 8) {
			life = 8;
		}
	}

	void WallJump(){
		if (!onWall && !groundCheck){
			timerWall += Time.deltaTime;
		} else {
			timerWall = 0;
		}

		// The jump is accepted only 0.01 to 0.2 s after leaving both ground and wall, with mode
		// wallJump from a fresh wall, and it gives 1.2 times the normal jump strength.
		if (timerWall > 0.01 && timerWall < 0.2 && Input.GetButtonDown ("Jump") && mode.Equals (HeroState.wallJump) && noJump == false) {
			prevHorizontal = horizontal;
			bodyR.velocity = new Vector2 (bodyR.velocity.x, jumpStrength * 1.2f);
		}
	}

	void StatusCheck(){
		if (life > GC.lifeMax) {
			life = GC.lifeMax;
		}

		// This shrinks the scale back to originalScale and keeps the facing sign; for example, x =
		// -2.4 with an original 1.2 becomes -1.2.
		if (Mathf.Abs (transform.localScale.x) > originalScale.x) {
			transform.localScale = new Vector3 (Mathf.Sign (transform.localScale.x) * originalScale.x, originalScale.y, originalScale.z);
		}
	}

	void Animation(){
		if (horizontal != 0) {
			anim.SetBool ("run", true);
		} else {
			anim.SetBool ("run", false);
		}

		if (!(groundCheck || onWall)){
			anim.SetBool ("jump", true);
		}else{
			anim.SetBool ("jump", false);
		}
	}

	public IEnumerator Espera(){
		yield return new WaitForSeconds (0.15f);
		anim.SetBool ("attack", false);
	}

	void Controls(){
		horizontal = Input.GetAxis ("Horizontal");
		if (horizontal < 0) {
			isLeft = true;
			if (transform.localScale.x > 0) {
				transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
			}
		} else if (horizontal > 0) {
			if (transform.localScale.x < 0) {
				transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
			}
			isLeft = false;
		}

		if (groundCheck) {
			bodyR.velocity = new Vector2 (horizontal * speedX, bodyR.velocity.y);
		} else if (!mode.Equals(HeroState.wallJump)){
			// In the air outside wallJump, keeping the same input as at takeoff gives speedX/1.8,
			// and changing it gives speedX/2; with speedX 10, that is 5.56 versus 5.
			if (horizontal == prevHorizontal) {
				bodyR.velocity = new Vector2 (horizontal * speedX / 1.8f, bodyR.velocity.y);
			} else {
				bodyR.velocity = new Vector2 (horizontal * (speedX/2), bodyR.velocity.y);
			}
		} else {
			bodyR.velocity = new Vector2 (horizontal * speedX, bodyR.velocity.y);
		}

		vertical = Input.GetAxis ("Vertical");

		// Surf mode, set while inside a coal trigger, lets vertical input drive y velocity
		// directly, with gravity 5.
		if(mode.Equals(HeroState.surf)){
			bodyR.gravityScale = 5;
			bodyR.velocity = new Vector2 (bodyR.velocity.x, vertical * speedY);
		}else if(!onWall && !mode.Equals(HeroState.surf)){
			bodyR.gravityScale = 1.25f;	
		}

		// On a wall, y velocity drops by 1 each frame, on top of the gravity 0.25 set on wall
		// contact.
		if (onWall) {
				bodyR.velocity = new Vector2 (bodyR.velocity.x, bodyR.velocity.y - 1);
		}


		if (Input.GetButtonDown("Jump") && groundCheck && !mode.Equals(HeroState.wallJump)) {
			prevHorizontal = horizontal;
			bodyR.velocity = new Vector2 (bodyR.velocity.x, jumpStrength);
			groundCheck = false;

		}

		// Firing requires life above 1, so shooting alone never brings life to zero.
		if (Input.GetButtonDown ("Fire1") && life > 1) {
			anim.SetBool ("attack", true);
			Shoot ();
			transform.localScale = new Vector3 (transform.localScale.x / 1.1f, transform.localScale.y / 1.1f, transform.localScale.z);
			life--;
		}
	}

	public void Shoot(){
		GameObject bu;

		// Any nonzero vertical input uses bulletV and fires up or down, with the sprite flipped
		// for down; otherwise the shot goes left or right according to isLeft.
		if (vertical == 0) {
			bu = Instantiate (bulletH);
		} else {
			bu = Instantiate (bulletV);
		}

		bu.transform.position = transform.position;

		SpriteRenderer bu_sprite = bu.GetComponent<SpriteRenderer> ();

		if (vertical < 0) {
			bu_sprite.flipX = true;
			bu.GetComponent<Rigidbody2D> ().AddForce (new Vector2(0 , speedShoot*-100));
		} else if (vertical > 0) {
			bu.GetComponent<Rigidbody2D> ().AddForce (new Vector2(0 , speedShoot*100));
		} else if (isLeft) {
			bu_sprite.flipX = true;
			bu.GetComponent<Rigidbody2D> ().AddForce (new Vector2(speedShoot*-100, 0));
		} else if (!isLeft && vertical == 0) {			
			bu.GetComponent<Rigidbody2D> ().AddForce (new Vector2(speedShoot*100, 0));
		}
		StartCoroutine ("Espera");
	}

	void takingDan(){
		// OnCollisionStay2D can raise damag every frame, but life drops only while ableLosHP is
		// true, and hplost re-enables it after one second, so steady contact costs one life per
		// second.
		if (damag) {
			if (ableLosHP) {
				life--;
				transform.localScale = new Vector3 (transform.localScale.x / 1.1f, transform.localScale.y / 1.1f, transform.localScale.z);
				ableLosHP = false;
				StartCoroutine ("hplost");
			}
			damag = false;
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		switch (col.gameObject.tag) {
		case "Ground":
			wall = null;
			groundCheck = true;
			mode = HeroState.idle;
			break;
		case "Wall":
			if (wall == col.gameObject) {
				noJump = true;
			} else {
				mode = HeroState.wallJump;
				noJump = false;
			}

			bodyR.gravityScale = 0.25f;
			onWall = true;
			break;
		}		
	}

	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.CompareTag ("Ground")) {
			wall = null;
			groundCheck = true;
			mode = HeroState.idle;
		}

		if (col.gameObject.CompareTag ("Inimigo")) {
			damag = true;
		}

		if (col.gameObject.CompareTag ("Limbo")) {
			life = 0;
		}
	}

	void OnCollisionExit2D(Collision2D col){
		switch (col.gameObject.tag) {
		case "Ground":
			noJump = true;
			wall = null;
			groundCheck = false;
			break;
		case "Wall":
			wall = col.gameObject;
			onWall = false;
			bodyR.gravityScale = 1.25f;	

			break;
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.CompareTag ("Projetil")) {
			damag = true;
		}

		switch (col.gameObject.tag) {
		case "Checkpoint":
			PlayerPrefs.SetFloat ("posX", col.transform.position.x);
			PlayerPrefs.SetFloat ("posY", col.transform.position.y);
			life = GC.lifeMax;
			transform.localScale = originalScale;
			break;
		case "Collect":
			// A pickup only applies when life is below lifeMax; StatusCheck then clamps both life
			// and size, so from lifeMax-1 life ends at lifeMax.
			if (life < GC.lifeMax) {
				life += 2;
				transform.localScale = new Vector3 (transform.localScale.x * 2, transform.localScale.y * 2, transform.localScale.z);
				StatusCheck ();
			}
			break;
		case "Inimigo":
			damag = true;
			break;
		}
	}

	void OnTriggerStay2D(Collider2D col){
		if (col.gameObject.layer == GC.coal) {
			mode = HeroState.surf;
			// Inside coal, groundCheck is forced true, so ground-speed movement and normal jumping
			// apply.
			groundCheck = true;
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.layer == GC.coal) {
			mode = HeroState.idle;
		}
	}
		
	IEnumerator hplost(){
		yield return new WaitForSeconds (1f);
		ableLosHP = true;
	}
}
