/*
 * Level-exit trigger: when the Player enters, teste loads Level 2 and Level 2 loads oFim, each
 * starting the Fade object's fadeIn first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class fimFase : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.CompareTag ("Player")) {
			if (SceneManager.GetActiveScene ().name.Equals("teste")) {
				GameObject.Find ("Fade").GetComponent<Fade> ().StartCoroutine ("fadeIn");
				SceneManager.LoadScene ("Level 2");
			}
			// LoadScene takes effect later, so the active scene here is still the old one and only
			// one branch matches.
			if (SceneManager.GetActiveScene ().name.Equals("Level 2")) {
				GameObject.Find ("Fade").GetComponent<Fade> ().StartCoroutine ("fadeIn");
				SceneManager.LoadScene ("oFim");
			}
		}
	}
}
