/*
 * Diggable grid block. It registers in MainGame's map on Start, loses one life per hit and regains
 * one per regenDelay seconds. Its material alpha fades to match its life, and it destroys itself
 * at zero life or when the game is won or lost.
 */
using UnityEngine;

public class DigBlock : MonoBehaviour {
	
	public MainGame mg;
	public float life = 20f;
	public float maxLife = 20f;
	
	public float regentime = 0f;
	public bool canRegen = false;
	public int regenDelay = 1;

	// Use this for initialization
	void Start () {
		mg.registerBlock(this);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (mg.currentState == MainGame.gamestates.GameOver || mg.currentState == MainGame.gamestates.win) {
			Destroy(gameObject);	
		}
		
		if (!canRegen) {
			regentime = Time.time;
			canRegen = true;
		}
		
		// Regeneration is checked once per regenDelay seconds, and regentime is reset even when
		// the block is at full life.
		if (regentime+regenDelay < Time.time) {
			if (life < maxLife) {
				regen();
			}
			regentime = Time.time;
		}
		
	}
	
	public void regen() {
		life++;
		Color c = renderer.material.color;
		c.a = life/maxLife;
		renderer.material.color = c;
	}
	
	public void hit() {
		life--;
		Color c = renderer.material.color;
		// Alpha follows the remaining life, so 15 of 20 life gives 0.75.
		c.a = life/maxLife;
		renderer.material.color = c;
		
		if (life <= 0f) {
			Destroy(gameObject);	
		}
		
	}
	
	public void setMainGame(MainGame MG) {
		mg = MG;
	}
	
	public void OnCollisionEnter(Collision collision) {
		
		if (collision.gameObject.tag == "Player" && mg.digging) {
		
			collision.gameObject.GetComponent<Player>().rigidbody.velocity = Vector3.zero;
		}
		
	}
}
