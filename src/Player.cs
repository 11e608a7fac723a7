/*
 * Moves the player during play, or sends dig requests to MainGame instead while J is held.
 */
using UnityEngine;


public class Player : MonoBehaviour {
	
	public MainGame mg;
	private float speed = 0.05f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Falling to y -15 or below ends the game, and because pause is true only in play this
		// fires only during play.
		if (transform.position.y <= -15 && mg.pause) {
			rigidbody.useGravity = false;
			mg.currentState = MainGame.gamestates.GameOver;
		}
		
		if (mg.currentState == MainGame.gamestates.play) {
			rigidbody.useGravity = true;
			// Nav around level
			
			if (!mg.J) {
				
			rigidbody.angularVelocity = Vector3.zero;
			float inputy = Input.GetAxisRaw("Vertical");
			float inputx = Input.GetAxisRaw("Horizontal");
			
			// Any movement input sets digging, which makes DigBlock zero the player's velocity on
			// contact.
			if ( inputy != 0 || inputx !=0) {
				mg.digging = true;
			}
			
			// Only upward input moves the player vertically; downward motion is left to gravity.
			if (inputy > 0) {
				transform.position += new Vector3(0, inputy * speed, 0);	
			}
			
			transform.position += new Vector3(inputx * speed, 0, 0);
			
			// Resets the rotation each frame to keep the player upright.
			transform.rotation = Quaternion.identity;
			
			} else {
				
				// dig
				float inputy = Input.GetAxisRaw("Vertical");
				float inputx = Input.GetAxisRaw("Horizontal");
				
				// Vertical input takes priority over horizontal. Each frame calls dig on the point
				// one unit away, so a 20-life block falls after 20 hits if it has no time to
				// regenerate.
				if (inputy != 0) {
					if (inputy < 0) {
						mg.dig(transform.position.x, transform.position.y-1, MainGame.digDirection.down);	
					} else {
						mg.dig(transform.position.x, transform.position.y+1, MainGame.digDirection.up);	
					}
				} else if (inputx != 0) {
					if (inputx < 0) {
						mg.dig(transform.position.x-1, transform.position.y, MainGame.digDirection.left);	
					} else {
						mg.dig(transform.position.x+1, transform.position.y, MainGame.digDirection.right);	
					}
				}
			}
			
			
			
		} else {
			rigidbody.useGravity = false;
		}
	}
}
