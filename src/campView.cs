/*
 * Vision and attack logic for a parent inimigoBase1. The player is seen when within distView and a
 * linecast to them meets only objects tagged Player, Inimigo or Projetil. At tier 2 the parent
 * stops and spawns dispGelo at most once per second. At tier 3 it dives to a latched player
 * position, then rises and waits three seconds. Otherwise the parent is told to move.
 */
using UnityEngine;
using System.Collections;

public class campView : MonoBehaviour {

	public float distView = 10.0f;
	private inimigoBase1 iniB1S;
	private GameObject Player;
	private Transform poss;
	private Transform PPoss;
	private int colis;
	private RaycastHit2D[] cami;
	public bool vendoPlayer;
	public GameObject dispGelo;
	private float timerShoot;
	private Rigidbody2D corpo;
	private Animator anim;
	private Vector3 vecNull;
	private Vector3 possPlay;
	private float scX;
	private float nscX;
	private float scY;
	private float scZ;

	// Use this for initialization
	void Start () {
		poss = GetComponent<Transform> ();
		corpo = GetComponent<Rigidbody2D> ();
		anim = GetComponent <Animator> ();
		scX = poss.localScale.x;
		nscX = scX * -1;
		scY = poss.localScale.y;
		scZ = poss.localScale.z;
		Player = GameObject.FindGameObjectWithTag ("Player");
		PPoss = Player.GetComponent<Transform> ();
		iniB1S = GetComponentInParent <inimigoBase1> ();
		timerShoot = 3;
	}
	
	// Update is called once per frame
	void Update () {
		if (Player == null) {
			Player = GameObject.FindGameObjectWithTag ("Player");
			PPoss = Player.GetComponent<Transform> ();
		}

		if ((Vector3.Distance (poss.position, PPoss.position)) < distView) {
			vendoPlayer = true;
			cami = Physics2D.LinecastAll (poss.position, PPoss.position);
			foreach (RaycastHit2D detec in cami) {
				if (!detec.transform.gameObject.CompareTag ("Player") && !detec.transform.gameObject.CompareTag ("Inimigo") && !detec.transform.gameObject.CompareTag ("Projetil")) {
					vendoPlayer = false;
				}
			}
		} else {
			vendoPlayer = false;
		}

		timerShoot += Time.deltaTime;

		if (vendoPlayer && iniB1S.TierEny == 2) {
			iniB1S.stop ();
			if (timerShoot > 1) {
				anim.SetBool ("atacando", true);
				// When the player is more than 1.5 units away horizontally, the shot spawns 1.5
				// units toward them; otherwise it spawns 2 units above.
				if (PPoss.position.x > poss.position.x + 1.5) {
					Instantiate (dispGelo, new Vector3 (transform.position.x + 1.5f, transform.position.y, transform.position.z), Quaternion.identity);
				} else if (PPoss.position.x < poss.position.x - 1.5) {
					Instantiate (dispGelo, new Vector3 (transform.position.x - 1.5f, transform.position.y, transform.position.z), Quaternion.identity);
				} else {
					Instantiate (dispGelo, new Vector3 (transform.position.x, transform.position.y + 2f, transform.position.z), Quaternion.identity);
				}
				timerShoot = 0;
			}
			StartCoroutine (AtacAnin ());
		}

		if (vendoPlayer && iniB1S.TierEny == 3) {
			iniB1S.stop ();
			if (timerShoot > 3) {
				corpo.velocity = new Vector2 (corpo.velocity.x, 0);
				// possPlay equal to vecNull means no dive target yet; latching it once keeps the
				// dive aimed where the player was when it began.
				if (possPlay == vecNull) {
					possPlay = PPoss.position;
				}
				anim.SetBool ("atacando", true);
				// MoveTowards moves at most 0.2 units per frame and lands exactly on the target,
				// and the equality checks below rely on that.
				poss.position = Vector3.MoveTowards (transform.position, new Vector3 (possPlay.x, possPlay.y, poss.position.z), 0.2f);
				if (poss.position.x < PPoss.position.x) {
					poss.localScale = new Vector3 (scX, scY, scZ);
				} else {
					poss.localScale = new Vector3 (nscX, scY, scZ);
				}
				if (poss.position.x == possPlay.x) {
					if (poss.position.y == possPlay.y) {
						anim.SetBool ("atacando", false);
						iniB1S.stop ();
						timerShoot = 0;
						corpo.velocity = new Vector2 (0, 0.8f);
						print ("subindo");
						possPlay = vecNull;
					}
				}
			}
		}

		// Once the wait is over, tier 3 resumes moving with its vertical velocity zeroed each
		// frame, even during a dive.
		if (iniB1S.TierEny == 3 && timerShoot > 3) {
			iniB1S.move ();
			corpo.velocity = new Vector2 (corpo.velocity.x, 0);
		}

		if (!vendoPlayer && iniB1S.TierEny != 3) {
			iniB1S.move ();
			anim.SetBool ("atacando", false);
		}
	}

	IEnumerator AtacAnin(){
		yield return new WaitForSeconds (0.3f);
		anim.SetBool ("atacando", false);
	}
}
