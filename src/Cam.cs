/*
 * Camera follow and shake. Unless GC.dead is set, the camera eases toward the Player's x and y
 * separately, each only while the player is inside its pair of bound transforms. Tremer stores the
 * current pose, and the shake then jitters around that pose until the factor decays. NewHero looks
 * up the Player again after a respawn.
 */
using UnityEngine;

public class Cam : MonoBehaviour {

	private Player hero;

	private float tremerIntensidade = 0.03f;
	private float tremerVelocidade = 0.007f;
	private float tremerFator;

	private Vector3 posicaoOriginal;
	private Quaternion rotacaoOriginal;

	public Transform left; //bordas da camera
	public Transform right;
	public Transform limitUp;
	public Transform limitDown;
	public float speedX;
	public float speedY;

	void Start () {
		hero = FindObjectOfType (typeof(Player)) as Player;
	}
		
	void Update () {
		if (!GC.dead) {

			float horizont = hero.transform.position.x;
			if (horizont >= left.position.x) {
				if (horizont < right.position.x) {
					// speedX is the Lerp fraction per frame, so a value of 0.1 closes a tenth of
					// the remaining gap each Update.
					transform.position = Vector3.Lerp (transform.position, new Vector3 (hero.transform.position.x, transform.position.y, transform.position.z), speedX);
				}
			}

			float vertical = hero.transform.position.y;
			if (vertical >= limitDown.position.y) {
				if (vertical < limitUp.position.y) {
					transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x, hero.transform.position.y, transform.position.z), speedY);
				}
			}
		}

		//shake
		if (tremerFator > 0) {
			transform.position = posicaoOriginal + Random.insideUnitSphere * tremerFator;
			transform.rotation = new Quaternion (rotacaoOriginal.x + Random.Range (-tremerFator, tremerFator) * 0.2f, 
				rotacaoOriginal.y + Random.Range (-tremerFator, tremerFator) * 0.2f,
				rotacaoOriginal.z + Random.Range (-tremerFator, tremerFator) * 0.2f, 
				rotacaoOriginal.w + Random.Range (-tremerFator, tremerFator) * 0.2f);
			// With intensity 0.03 and a decay of 0.007 per frame, the shake lasts five frames
			// (factors 0.03, 0.023, 0.016, 0.009, 0.002), and then the rotation is restored.
			tremerFator -= tremerVelocidade;
			if (tremerFator <= 0) {
				transform.rotation = rotacaoOriginal;
			}
		}
	}

	public void Tremer(){
		posicaoOriginal = transform.position;
		rotacaoOriginal = transform.rotation;
		tremerFator = tremerIntensidade;
	}

	public void NewHero(){
		hero = FindObjectOfType (typeof(Player)) as Player;
	}
}
