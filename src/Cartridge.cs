using UnityEngine;

public class Cartridge : MonoBehaviour {
	
	public MainGame mg;
	
	
	// Use this for initialization
	void Start () {
		

	
	}
	
	// Update is called once per frame
	void Update () {
			
		// Any state other than play removes the cartridge, so leaving a level never leaves an old
		// one behind.
		if (mg.currentState != MainGame.gamestates.play) {
			Destroy(gameObject);
		}	
	}
	
	public void setMainGame(MainGame MG) {
		mg = MG;
	}
	
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			mg.playSound(0);
			mg.gotCartridge();
			Destroy(gameObject);
			
			
		}
		
	}

}
