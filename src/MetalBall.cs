/*
 * Falling hazard that waits for setMainGame, then drops under gravity during play and is destroyed
 * in any other state.
 */
using UnityEngine;

public class MetalBall : MonoBehaviour {
	
	
	public MainGame mg;
	public bool set;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		
		if (!set) {
			return;
		}
		
		if (mg.currentState == MainGame.gamestates.play){
			rigidbody.useGravity = true;
		}
		else {
				
			Destroy(gameObject);
		}
		
		
	}
	
	public void setMainGame(MainGame MG) {
		mg = MG;
		set = true;
	}
	
	public void OnCollisionEnter(Collision collision) {
		
		// A block and the ball destroy each other, and a dirt ball is destroyed while the metal
		// ball keeps falling. Touching the player ends the game.
		if (collision.gameObject.tag == "digBlock") {
			
			mg.sfx.PlayOneShot(mg.sounds[1]);
			Destroy(collision.gameObject);
			Destroy(gameObject);	
		}
		
		if (collision.gameObject.tag == "dirtBall") {
		
			mg.sfx.PlayOneShot(mg.sounds[1]);
			Destroy(collision.gameObject);
		}
		
		if (collision.gameObject.tag == "Player") {
			mg.sfx.PlayOneShot(mg.sounds[1]);
			mg.currentState = MainGame.gamestates.GameOver;
			Destroy(gameObject);
		}
		
	}
}
