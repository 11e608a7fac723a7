/*
 * Central game controller, run as a state machine that OnGUI buttons and other scripts move by
 * writing currentState. StartGame places the player and side bars, rebuilds the map, drops one
 * cartridge on a grid cell and clones gridX by gridY blocks, each of which registers itself.
 * Player input reaches blocks through dig. Level counts cartridges gathered, and the tenth one
 * ends the run.
 */
using UnityEngine;

public class MainGame : MonoBehaviour {
	
	public bool pause = true;
	
	public int gridX = 5;
	public int gridY = 5;
	public int Level = 1;
	
	public Texture2D winbackground;
	public Texture2D background;
	public Texture2D foreground;
	
	public AudioSource sfx;
	public AudioSource sfxD;
	public AudioClip[] sounds;
	
	public GUIStyle titleStyle;
	public GUIStyle noticeStyle;
	
	public Texture2D[] images;
	
	public gamestates currentState;
	public bool updated = false;
	
	public DigBlock db;
	public enum digDirection  {up = 0, down = 1, left = 2, right = 3};
	
	/// <summary>
	/// Player sets this when it moves without J held, and Update clears it whenever J is up. It
	/// drives the dig sound, the Digging label and DigBlock's velocity stop.
	/// </summary>
	public bool digging;
	public bool J;
	
	public bool hasCartridges;
	
	public ParticleSystem[] dirts;
	/// <summary>
	/// Indexed [x + gridX/2, round(y) + gridY - 2]; with gridX and gridY both 5, world x -2..2 and
	/// y -3..1 map to 0..4.
	/// </summary>
	public DigBlock[,] map;
	
	public Transform lbar;
	public Transform rbar;
	public Transform cart;
	
	public Player pl;
	
	public Spawner[] spawn;
	
	public enum gamestates {title, credits, win, play, instructions, GameOver};
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void StartGame() {
		foreach(Spawner s in spawn) {
			s.MG = this;	
		}
		pause = false;
		pl.transform.position = new Vector3(-3,5,0);
		lbar.transform.position = new Vector3(0 - gridX/2 - 1, -gridY+2, 0);
		rbar.transform.position = new Vector3(0 + gridX/2 + 1, -gridY+2, 0);
		
		
		// The array gains one row and one column every three levels, while the fill loop and dig's
		// bounds use gridX and gridY.
		map = new DigBlock[gridX + (Level/3),gridY + (Level/3)];
		
		Transform p;
		
		// Random.Range with int bounds excludes the maximum, so with size 5 the cartridge lands in
		// a block cell at x -2..2 and y -3..1.
		p = Instantiate(cart, new Vector3(Random.Range(0, gridX)-gridX/2, 2 + (Random.Range(0, gridY)-gridY), 0), Quaternion.identity) as Transform;
		p.gameObject.GetComponent<Cartridge>().setMainGame(this);
		
		// mg is set on the db template before cloning, since each block's Start calls
		// registerBlock through mg.
		db.setMainGame(this);
		
		for (int i = 0; i < gridX; i++) {

			for (int j = 0; j < gridY; j++) {
				
				Instantiate(db, new Vector3(i-gridX/2, 2 + (j-gridY), 0), Quaternion.identity);
				
			}
		}
		
	}
	
	public void registerBlock(DigBlock dig) {
		
		// A block that arrives in an occupied cell replaces the old one, whose GameObject is
		// destroyed first.
		if (map[(int)dig.transform.position.x + gridX/2, (int)(Mathf.Round(dig.transform.position.y) + gridY-2)] != null) {
			Destroy(map[(int)dig.transform.position.x + gridX/2, (int)(Mathf.Round(dig.transform.position.y) + gridY-2)].gameObject);
		}
		
		
		map[(int)dig.transform.position.x + gridX/2, (int)(Mathf.Round(dig.transform.position.y) + gridY-2)] = dig;
		
	}
	
	public bool CheckWinState() {
	
		return false;
	}
	
	public void dig(float x, float y, digDirection dir) {
		
		int x2, y2;
		
		// Rounds the target point to a cell, so with gridX 5, x 0.6 becomes index 3. Targets
		// outside the grid are ignored, and the dirt effect shows even when the cell is empty.
		x2 = (int)Mathf.Round(x) + gridX/2;
		y2 = (int)(Mathf.Round(y) + gridY-2);
		
		if (x2 < gridX && y2 < gridY && x2 >= 0 && y2 >= 0) {
			print (" " + (gridX/2));
			dirts[(int)dir].gameObject.SetActive(true);
			if (map[ x2, y2 ] != null) {
				map[ x2, y2 ].hit();
			}
		}
	}
	
	public void makeDigBlock(Vector3 v) {
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		J = Input.GetKey("j");
		if (!J) {
			digging = false;	
		}
		
		if (!digging) {
			foreach(ParticleSystem ps in dirts) {
				ps.gameObject.SetActive(false);
			}
		}
		
		// pause is true only while in play, and Player uses it to limit its fall check to active
		// play.
		pause = (currentState == gamestates.play); 
		
	}
	
	public void gotCartridge() {
		currentState = gamestates.win;	
	}
	
	public void playSound(int index) {
		sfx.PlayOneShot(sounds[index]);
	}
	public void OnGUI() {
		
		if (currentState != gamestates.play) {
			GUI.DrawTexture(new Rect(0,0,960, 600), background);
		}
	
		// Transitions go title to instructions or credits, instructions to play, win to the next
		// level or to credits once Level reaches 10, and credits or GameOver back to title.
		switch(currentState) {
			
		case gamestates.credits: {
			
			GUI.Label(new Rect(Screen.width/2-200, 130, 400, 200), "A game by @gamedev\n Music by http://music.example/",noticeStyle);
			if (GUI.Button(new Rect(Screen.width/2-25, 340, 50, 25), "Ok", noticeStyle)) {
				currentState = gamestates.title;
			}			
			break;
		}
		case gamestates.instructions: {
			
			GUI.Label(new Rect(Screen.width/2-200, 130, 400, 200), "Gather up the unsold copies of E.T. by digging in the landfill.\n One cartridge per site. Try to collect 10.\nWatch out for Atari's attempts to keep the terrible game buried.\n\nWASD to move hold J to dig",noticeStyle);
			if (GUI.Button(new Rect(Screen.width/2-25, 340, 50, 25), "Ok", noticeStyle)) {
				currentState = gamestates.play;
				StartGame();
			}
			break;
		}
		case gamestates.title: {
			GUI.Label(new Rect(Screen.width/2-50, 230, 100, 200), "Atrari Dig", titleStyle);
			
			if (GUI.Button(new Rect(Screen.width/2-65, 340, 65, 25), "play", noticeStyle)) {
				Level = 1;
				currentState = gamestates.instructions;
			}
			
			if (GUI.Button(new Rect(Screen.width/2, 340, 65, 25), "credits", noticeStyle)) {
				currentState = gamestates.credits;
				
			}
			break;
		}
		
		case gamestates.win: {
			GUI.DrawTexture(new Rect(0,0,960, 600), winbackground);
			if (Level >= 10) {
				GUI.Label(new Rect(Screen.width/2-50, 130, 100, 25), "You stole " + Level + "!\nYou Win!.", titleStyle);
				
				if (GUI.Button(new Rect(Screen.width/2-50, 340, 100, 25), "Awesome", noticeStyle)) {
					currentState = gamestates.credits;
				}
			} else {
				
				GUI.Label(new Rect(Screen.width/2-50, 130, 100, 25), "You managed to get " + Level + "!\nBut you can get " + (10-Level) + " more...", titleStyle);
				
				if (GUI.Button(new Rect(Screen.width/2-50, 340, 100, 25), "Next", noticeStyle)) {
					Level++;
					StartGame();
					currentState = gamestates.play;
				}
				
			}
			break;
		}
		
		case gamestates.GameOver: {
			GUI.DrawTexture(new Rect(0,0,960, 600), winbackground);
			GUI.Label(new Rect(Screen.width/2-50, 230, 100, 25), "Well... you're dead." , titleStyle);
			
			if (GUI.Button(new Rect(Screen.width/2-50, 340, 100, 50), "Play again", noticeStyle)) {
				currentState = gamestates.title;
			}
			break;	
		}
		
		case gamestates.play: {
			if (digging) {
				// Checking isPlaying keeps the dig sound from being layered on every GUI call.
				if (!sfxD.isPlaying) {
					sfxD.PlayOneShot(sounds[2]);
				}
				GUI.Label(new Rect(60, 0, 100, 50), "Digging", titleStyle);
			}
			break;
		}
		}
				
	}
}
