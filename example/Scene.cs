/*
 * Builds the game's objects in a scene emptied by Engine.Reset and links their fields to one
 * another before the first frame runs. The bars, player and spawners are placed at fixed cells.
 * The dirt, metal, block and cartridge objects are prefabs that run only as copies.
 */
using UnityEngine;

// The host's part: builds in code, in a fresh, empty scene, the objects that the scripts' public
// fields point at. Missing art and sound are blank placeholders.
public static class Scene {

	public static MainGame Build() {
		Engine.Reset();
		MainGame mg = Make("Untagged", false, typeof(MainGame), typeof(AudioSource)).GetComponent<MainGame>();
		mg.sfx = mg.GetComponent<AudioSource>();
		// A second source of its own for the dig sound, so its plays are counted apart from those
		// of sfx.
		mg.sfxD = Make("Untagged", false, typeof(AudioSource)).GetComponent<AudioSource>();
		mg.sounds = new AudioClip[] { new AudioClip { name = "cartridge", length = 0.5f }, new AudioClip { name = "hit", length = 0.5f }, new AudioClip { name = "dig", length = 0.5f } };
		mg.background = mg.winbackground = mg.foreground = new Texture2D();
		mg.titleStyle = mg.noticeStyle = new GUIStyle();
		
		// In digDirection's order: up, down, left, right.
		mg.dirts = new ParticleSystem[4];
		for (int i = 0; i < 4; i++) {
			mg.dirts[i] = Make("Untagged", false, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		}
		// The bars have a Collider but no Rigidbody, so the physics step treats them as solid
		// ground.
		mg.lbar = Make("Untagged", false, typeof(Collider)).transform;
		mg.lbar.position = new Vector3(-3, -3, 0);
		mg.rbar = Make("Untagged", false, typeof(Collider)).transform;
		mg.rbar.position = new Vector3(3, -3, 0);
		
		// Prefabs: only their copies run.
		GameObject cart = Make("Untagged", true, typeof(Cartridge), typeof(Collider));
		cart.GetComponent<Collider>().isTrigger = true;
		mg.cart = cart.transform;
		mg.db = Make("digBlock", true, typeof(DigBlock), typeof(Collider), typeof(Renderer)).GetComponent<DigBlock>();
		GameObject dirt = Make("dirtBall", true, typeof(DirtBall), typeof(Collider), typeof(Rigidbody));
		// Copies of the dirt prefab keep this reference to the block prefab, because Instantiate
		// clones each part memberwise.
		dirt.GetComponent<DirtBall>().DigBlock = mg.db;
		GameObject metal = Make("Untagged", true, typeof(MetalBall), typeof(Collider), typeof(Rigidbody));
		
		mg.pl = Make("Player", false, typeof(Player), typeof(Collider), typeof(Rigidbody)).GetComponent<Player>();
		mg.pl.mg = mg;
		// This is the top-left cell. With gravity off, the player stays at y 5 when the scene
		// starts.
		mg.pl.transform.position = new Vector3(-3, 5, 0);
		mg.pl.rigidbody.useGravity = false;
		
		mg.spawn = new Spawner[3];
		for (int i = 0; i < 3; i++) {
			mg.spawn[i] = Make("Untagged", false, typeof(Spawner)).GetComponent<Spawner>();
			// For i = 0, 1 and 2 this gives x = -2, 0 and 2, one row above the player's start.
			mg.spawn[i].transform.position = new Vector3(2 * i - 2, 6, 0);
			mg.spawn[i].dg = dirt.transform;
			mg.spawn[i].mb = metal.transform;
			mg.spawn[i].MG = mg;
		}
		return mg;
	}
	
	/// <summary>
	/// Each object starts with a Transform, then gets the listed parts in the order given.
	/// </summary>
	static GameObject Make(string tag, bool prefab, params System.Type[] parts) {
		GameObject g = new GameObject(prefab) { tag = tag };
		foreach (System.Type t in parts) {
			g.AddComponent(t);
		}
		return g;
	}
}
