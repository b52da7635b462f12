/*
 * Drives a patrolling enemy: each Update sets horizontal velocity to speedX, keeps vertical
 * velocity, and reapplies scaleX as its facing. vira flips facing and both speeds, stop zeroes
 * speedX, and move restores it from TspeedX. Each Bullet trigger costs one vida, and touching a
 * Player whose ableLosHP is set costs that player one life. At vida 0 or less the object is
 * destroyed after 0.7 seconds.
 */
using UnityEngine;

public class inimigoBase1 : MonoBehaviour
{

	private Transform poss;
	private Rigidbody2D corpo;
	private campView cView;

	private float scaleX;
	
	public int speedX;
	public int TierEny; //Tier do inimigo 0 - nenhum efeito 1 - clav 2 - spikes 3 - looker
	/// <summary>
	/// Resume speed for move; vira negates it too, so 3 becomes -3 and move resumes in the new
	/// direction.
	/// </summary>
	public int TspeedX;
	public int vida;

	private Animator anim;

	private GameObject[] inimisades;
	private GameObject bullet;

	private Bullet sBullet;
	private BoxCollider2D HitB;

	private float scX, scY, scZ;

	void Start()
	{
		corpo = GetComponent<Rigidbody2D> ();
		poss = GetComponent<Transform> ();
		anim = GetComponent<Animator> ();
		HitB = GetComponent<BoxCollider2D> ();
		scX = poss.localScale.x;
		scY = poss.localScale.y;
		scZ = poss.localScale.z;
		cView = this.GetComponent<campView> ();

		inimisades = GameObject.FindGameObjectsWithTag ("Inimigo");
		foreach (GameObject o in inimisades) {
			Physics2D.IgnoreCollision (gameObject.GetComponent <Collider2D>(), o.GetComponent<Collider2D>());
		}
		
		scaleX = poss.localScale.x;
		TspeedX = speedX;
	}

	void Update()
	{
		corpo.velocity = new Vector2 (speedX, corpo.velocity.y);

		// Tier 3 keeps its current scale while vendoPlayer is true.
		if (TierEny != 3 || (TierEny == 3 && cView.vendoPlayer == false)) {
			poss.localScale = new Vector3 (scaleX, scY, scZ);
		}

		anim.SetInteger ("hp", vida);
		if (vida <= 0) {
			Destroy(this.gameObject, 0.7f);
		}
	

	
	}
	
	public void vira() //inverte a escala e a velocidade
	{
		scaleX = scaleX * -1;
		speedX = speedX * -1;
		TspeedX = TspeedX * -1;
	}
	public void stop()
	{
		speedX = 0;
	}
	public void move()
	{
		speedX = TspeedX;
	}

	void OnTriggerEnter2D(Collider2D col)//causa dano quando colidir com uma bullet
	{
		if (col.gameObject.CompareTag ("Bullet")) {
			vida--;
			sBullet = col.GetComponent<Bullet>();
			sBullet.colDestroy();
		}

	}

	void OnCollisionEnter2D(Collision2D col)//causa dano quando o jogador colidir com ele
	{
		if (col.gameObject.tag == "Player" && col.gameObject.GetComponent<Player> ().ableLosHP) {
			col.gameObject.GetComponent<Player>().life--;
		}
	}

}
