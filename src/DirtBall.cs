/*
 * Falling dirt that does nothing until setMainGame gives it a MainGame. It then drops under
 * gravity during play and turns into a new DigBlock at its rounded position when it reaches the
 * bottom row or lands on a block inside the grid. Touching the player ends the game, and leaving
 * the play state destroys it.
 */
using UnityEngine;

public class DirtBall : MonoBehaviour {
	
	public MainGame mg;
	public DigBlock DigBlock;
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
		
		
		// This is the row index that MainGame uses, round(y) + gridY - 2, so index 0 is the bottom
		// row; with gridY 5 that is y = -3.
		if ((int)(Mathf.Round(transform.position.y) + mg.gridY-2) <= 0) {
			Instantiate(DigBlock, new Vector3(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y), Mathf.Round(transform.position.z)), Quaternion.identity);
			
			Destroy(gameObject);
		}
		
	}
	
	public void setMainGame(MainGame MG) {
		mg = MG;
		set = true;
	}
	
	public void OnCollisionEnter(Collision collision) {
		
		if (collision.gameObject.tag == "digBlock") {
			int x,y;
			
			x = (int)Mathf.Round(transform.position.x) + mg.gridX / 2;
			y = (int)(Mathf.Round(transform.position.y) + mg.gridY-2);
			
			if (x < mg.gridX && y < mg.gridY && x >= 0 && y >= 0) {
				Instantiate(DigBlock, new Vector3(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y), Mathf.Round(transform.position.z)), Quaternion.identity);
				Destroy(gameObject);
			}
			
		}
		
		if (collision.gameObject.tag == "Player") {
			mg.sfx.PlayOneShot(mg.sounds[1]);
			mg.currentState = MainGame.gamestates.GameOver;
			Destroy(gameObject);
		}
		
	}
	
	
	
}
