/*
 * Shared game state: static layer numbers that other scripts' collision handlers compare against,
 * the dead flag, and lifeMax and originalScale copied from the Player outside the Title scene.
 * Each frame it passes hero.life to the HP animator and handles Submit on Title and quitting on
 * oFim. Player.LifeCheck starts respw, which fades in, moves rePlayer to the saved checkpoint,
 * refills life, and then clears dead and fades out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GC : MonoBehaviour {

	public static int wood = 10;
	public static int metal = 8;
	public static int coal = 9;
	public static int gelo = 11;

	public static int lifeMax;
	public static bool dead;
	public static Vector3 originalScale;
	public GameObject rePlayer;
	private Animator hp;

	private Player hero;
	private Cam cam;

	void Start () {
		if (!SceneManager.GetActiveScene ().name.Equals ("Title")) {
			cam = FindObjectOfType (typeof(Cam)) as Cam;
			hp = GameObject.Find ("HP").GetComponent<Animator> ();
			hero = FindObjectOfType (typeof(Player)) as Player;
			// Player fills originalScale in its own Start, so these copies depend on the Player
			// having started first.
			originalScale = hero.originalScale;
			lifeMax = hero.life;
		}
	}
		
	// Update is called once per frame
	void Update () {
		Title ();
		LifeCheck ();
	}

	void LifeCheck (){
		if (hp == null || hero == null) {
			return;
		}
		hp.SetInteger ("life", hero.life);
	}

	void Title(){
		if (SceneManager.GetActiveScene ().name.Equals ("Title") && Input.GetButtonDown ("Submit")) {
			SceneManager.LoadScene ("teste");
		}

		if (SceneManager.GetActiveScene ().name.Equals ("oFim")) {
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Space)) {
				Application.Quit ();
			}
		}
	}

	public IEnumerator respw(){
		GameObject.Find ("Fade").GetComponent<Fade> ().StartCoroutine ("fadeIn");
		if (SceneManager.GetActiveScene ().name.Equals ("Level 2")) {
			rePlayer.transform.localScale = new Vector3 (1, 1,1);
		} else {
			rePlayer.transform.localScale = originalScale;
		}
		yield return new WaitForSeconds (2f);
		rePlayer.SetActive (false);
		// Player writes posX and posY when it enters a Checkpoint; if none has been saved,
		// GetFloat returns 0.
		rePlayer.transform.position = new Vector3 (PlayerPrefs.GetFloat ("posX"), PlayerPrefs.GetFloat ("posY"), rePlayer.transform.position.z);
		hero.life = lifeMax;
		rePlayer.SetActive (true);
		cam.NewHero ();
		hero.anim.SetBool ("death", false);
		yield return new WaitForSeconds (2f);

		dead = false;
		GameObject.Find ("Fade").GetComponent<Fade> ().StartCoroutine ("fadeOut");
	}
}
