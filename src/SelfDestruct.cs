using UnityEngine;

public class SelfDestruct : MonoBehaviour {
	
	private Player hero;
	private float timer;

	// Use this for initialization
	void Start () {		
		hero = FindObjectOfType (typeof(Player)) as Player;
	}
		
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.CompareTag ("Player")) {
			// Matches Player's pickup rule: the pickup stays if the hero is already at full life.
			if (hero.life < GC.lifeMax) {
				Destroy (this.gameObject);
			}
		}
	}
}
