/*
 * Fades the alpha of a child sprite's material or of the start Text. Objects tagged Fade begin
 * fully opaque and fade out at Start. Other scripts start fadeIn and fadeOut by name. In the Title
 * scene, fadeText pulses the text out and back in, restarting itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Fade : MonoBehaviour {

	private float fadeSpeed;

	private SpriteRenderer sprite;

	public Text start;

	private bool pulsing;

	// Use this for initialization
	void Start () {
		sprite = GetComponentInChildren<SpriteRenderer> ();

		if (tag.Equals("Text")) {
			fadeSpeed = 0.01f;
		}

		if (tag.Equals("Fade")) {
			fadeSpeed = 0.01f;
			StartCoroutine ("fadeOut");
		}
	}
		
	void Update () {
		if (!pulsing && SceneManager.GetActiveScene ().name.Equals ("Title")) {
			pulsing = true;
			StartCoroutine ("fadeText");
		}
	}

	public  IEnumerator fadeIn(){
		float f = 0f; 
		while(f <= 1){
			Color c = sprite.material.color;
			c.a = f;
			sprite.material.color = c;
		
			yield return null;
			// At 0.01 per frame, alpha goes from 0 to 1 in about 100 frames; fadeSpeed is set only
			// for objects tagged Text or Fade.
			f += fadeSpeed;
		}
	}

	public IEnumerator fadeOut(){
		float f = 1f;
		while (f >= 0) {
			Color c = sprite.material.color;
			c.a = f;
			sprite.material.color = c;
			yield return null;
			f -= fadeSpeed;
		}
	}

	public IEnumerator fadeText(){
		float f = 1f;
		while (f >= 0) {
			Color c = start.material.color;
			c.a = f;
			start.material.color = c;
			yield return null;
			f -= fadeSpeed;
		}

		f = 0;
		while (f <= 1) {
			Color c = start.material.color;
			c.a = f;
			start.material.color = c;
			yield return null;
			f += fadeSpeed;
		}

		StartCoroutine ("fadeText");
	}
}
