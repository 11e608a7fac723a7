using UnityEngine;

public class Spawner : MonoBehaviour {
	
	public Transform dg;
	public Transform mb;
	public MainGame MG;
	
	public float startTime;
	public int jitter;
	
	// Use this for initialization
	void Start () {
		jitter = Random.Range(3,9);
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Outside play the timer keeps resetting, so the first spawn waits a full jitter after
		// play begins.
		if (MG.currentState != MainGame.gamestates.play) {
			startTime = Time.time;
			return;
		}
		if (startTime + jitter < Time.time) {
			startTime = Time.time;
			// spawnRoll's range grows with Level: Level 1 gives up to about 115, so roughly 61% of ticks
			// spawn; higher levels spawn less often.
			float spawnRoll = Random.Range(0f,(Mathf.Log(MG.Level*10) / 2)) * 100;
			if (spawnRoll < 70) {
				Transform p;
				// Dirt ball chance is 2 in (3 + Level/2); Level 1 gives 2/3, Level 10 gives 2/8.
				if (Random.Range(0, 3+MG.Level/2) <= 1) {
						
					p = Instantiate(dg, new Vector3(transform.position.x, transform.position.y-1, 0), Quaternion.identity) as Transform;
					p.gameObject.GetComponent<DirtBall>().setMainGame(MG);
				} else {
					p = Instantiate(mb, new Vector3(transform.position.x, transform.position.y-1, 0), Quaternion.identity) as Transform;
					p.gameObject.GetComponent<MetalBall>().setMainGame(MG);
				}
			}
			
		}
	
	}
}
