using UnityEngine;

public class inimigoFrontS : MonoBehaviour 
{
	private inimigoBase1 iniB1S;
	
	// Use this for initialization
	void Start ()
	{
		iniB1S = GetComponentInParent<inimigoBase1> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{

		// Any trigger except the player, another enemy or a shot turns the parent enemy around.
		if (col.gameObject.tag != "Player" && col.gameObject.tag != "Inimigo" && col.gameObject.tag != "Bullet") {
			iniB1S.vira ();
		}
	}

}
