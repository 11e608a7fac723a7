/*
 * Runs the built scene frame by frame, with clicks and held keys as input, and checks the state,
 * the block grid, the balls and the sounds. Every test rebuilds the scene, because Build resets
 * the static engine first. Each frame is 0.02 s, so Wait(50) is one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's jobs, through the scene as the start builds it.
public class GameTests {

	static void Wait(int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// The click counts for one frame only, because Frame clears it after OnGUI.
	/// </summary>
	static void Click(string text) {
		Engine.click = text;
		Engine.Frame();
	}

	// From the title into level 1, until the player has landed on the left bar. The spawners wait
	// long, so that no random ball meets the player.
	static MainGame Play() {
		MainGame mg = Scene.Build();
		Wait(1);
		foreach (Spawner s in mg.spawn) {
			s.jitter = 1000;
		}
		Click("play");
		Click("Ok");
		// 80 frames are 1.6 s of fall.
		Wait(80);
		return mg;
	}

	// A ball made as a spawner makes it.
	static GameObject Drop(MainGame mg, Transform prefab, float x, float y) {
		// The prefab passed in is a Transform, so Instantiate returns the copy's Transform.
		GameObject ball = (Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity) as Transform).gameObject;
		// Only one of the two scripts is on any given ball.
		ball.GetComponent<DirtBall>()?.setMainGame(mg);
		ball.GetComponent<MetalBall>()?.setMainGame(mg);
		return ball;
	}

	static Rigidbody[] Balls(MainGame mg) {
		// Of the bodies that Build makes, only the player's is not a ball.
		return Object.FindObjectsOfType<Rigidbody>().Where(r => r.gameObject != mg.pl.gameObject).ToArray();
	}

	[Fact]
	public void TheScreensLeadFromTheTitleToPlay() {
		MainGame mg = Scene.Build();
		Wait(1);
		Assert.Contains("Atrari Dig", Engine.screen);
		Click("credits");
		Assert.Equal(MainGame.gamestates.credits, mg.currentState);
		Click("Ok");
		Assert.Equal(MainGame.gamestates.title, mg.currentState);
		Click("play");
		Assert.Equal(MainGame.gamestates.instructions, mg.currentState);
		Click("Ok");
		Assert.Equal(MainGame.gamestates.play, mg.currentState);
	}

	[Fact]
	public void ALevelStartsWithAFullGridAndThePlayerLandsOnTheLeftBar() {
		MainGame mg = Scene.Build();
		Wait(1);
		Click("play");
		Click("Ok");
		// Just after the clicks, the player has not moved yet.
		Assert.Equal(new Vector3(-3, 5, 0), mg.pl.transform.position);
		Wait(80);
		DigBlock[] blocks = Object.FindObjectsOfType<DigBlock>();
		Assert.Equal(25, blocks.Length);
		// map is indexed [x+2, y+3], so x from -2 to 2 and y from -3 to 1 fill a 5 by 5 grid. For
		// example, the block at (0, 1) is map[2,4].
		Assert.All(blocks, b => Assert.Same(b, mg.map[(int)b.transform.position.x + 2, (int)b.transform.position.y + 3]));
		Vector3 cart = Object.FindObjectsOfType<Cartridge>().Single().transform.position;
		Assert.InRange(cart.x, -2, 2);
		Assert.InRange(cart.y, -3, 1);
		Assert.Equal(new Vector3(-3, -3, 0), mg.lbar.position);
		Assert.Equal(new Vector3(3, -3, 0), mg.rbar.position);
		Assert.Equal(-3, mg.pl.transform.position.x);
		// The player rests one unit above the bar at y -3, because colliders are unit boxes.
		Assert.Equal(-2, mg.pl.transform.position.y, 0.01);
		Assert.Equal(0, mg.pl.rigidbody.velocity.y);
	}

	[Fact]
	public void WalkingMovesThePlayerUntilABlockStopsIt() {
		MainGame mg = Play();
		Input.held.Add("d");
		Wait(20);
		// The block at (-2, -2), next to the player, keeps it at x -3.
		Assert.Equal(-3, mg.pl.transform.position.x, 0.06);
		Assert.Equal(Quaternion.identity, mg.pl.transform.rotation);
		// The dig sound of the walk so far, half a second long, starts once.
		Assert.Equal(1, mg.sfxD.plays);
		mg.pl.transform.position = new Vector3(-2, 2, 0);
		Wait(10);
		Assert.Equal(-1.5, mg.pl.transform.position.x, 0.06);
	}

	[Fact]
	public void DiggingHitsTheBlockOneCellThatWayInsideTheGrid() {
		MainGame mg = Play();
		// Digging left from x -3 points outside the grid, so no block loses life.
		Input.held.UnionWith(new[] { "j", "a" });
		Wait(5);
		Assert.All(Object.FindObjectsOfType<DigBlock>(), b => Assert.Equal(20, b.life));

		DigBlock block = mg.map[0, 1];
		block.regentime = Time.time;
		Input.held.Remove("a");
		Input.held.Add("d");
		Wait(19);
		// One life goes per frame, so 19 frames take 20 down to 1. The alpha of 0.05 is 1/20, and
		// the neighbour that was not hit stays opaque.
		Assert.Equal(1, block.life);
		Assert.Equal(0.05, block.renderer.material.color.a, 0.001);
		Assert.Equal(1, mg.map[1, 1].renderer.material.color.a);
		Wait(1);
		// The block was destroyed, so it compares equal to null.
		Assert.True(block == null);

		// Fewer hits leave a block damaged, and it regains a life a second.
		block = mg.map[0, 4];
		// This puts the player above map[0,4], the block at (-2, 1).
		mg.pl.transform.position = new Vector3(-2, 2, 0);
		block.regentime = Time.time;
		Input.held.Remove("d");
		Input.held.Add("s");
		Wait(10);
		Assert.Equal(10, block.life);
		Input.held.Clear();
		Wait(55);
		// 55 frames are 1.1 s, enough for one life back.
		Assert.Equal(11, block.life);
	}

	[Fact]
	public void SpawnersDropBallsOnlyInPlayAfterTheirJitter() {
		MainGame mg = Scene.Build();
		// Ten seconds on the title screen.
		Wait(500);
		Assert.Empty(Balls(mg));
		Click("play");
		Click("Ok");
		float start = Time.time;
		// Waits up to 60 s of game time for the first ball.
		while (Balls(mg).Length == 0 && Time.time < start + 60) {
			Wait(1);
		}
		Assert.True(Time.time > start + mg.spawn.Min(s => s.jitter));
		// New balls appear at a spawner's x, one unit below it at y 5.
		Assert.All(Balls(mg), b => Assert.Contains(mg.spawn, s => s.transform.position.x == b.transform.position.x && b.transform.position.y == 5));
	}

	[Fact]
	public void ADirtBallBecomesABlockOnlyInADugCellOfTheGrid() {
		MainGame mg = Play();
		// Empties the cell at (0, 1). Wait(1) is needed because Destroy takes effect only at the
		// end of the frame.
		Object.Destroy(mg.map[2, 4].gameObject);
		Wait(1);
		Drop(mg, mg.spawn[0].dg, 0, 5);
		GameObject onTop = Drop(mg, mg.spawn[0].dg, 2, 5);
		Wait(50);
		Assert.Equal(new Vector3(0, 1, 0), mg.map[2, 4].transform.position);
		Assert.Single(Object.FindObjectsOfType<DirtBall>());
		// The cell at (2, 1) is full, so this ball rests on top at y 2.
		Assert.Equal(2, onTop.transform.position.y, 0.01);
	}

	[Fact]
	public void AMetalBallBreaksADirtBallAndTheBlockItLandsOn() {
		MainGame mg = Play();
		// The dirt ball starts above the block at (0, 1).
		GameObject dirt = Drop(mg, mg.spawn[0].dg, 0, 2);
		GameObject metal = Drop(mg, mg.spawn[0].mb, 0, 5);
		Wait(50);
		Assert.True(dirt == null);
		Assert.True(metal == null);
		Assert.True(mg.map[2, 4] == null);
		// The block at (0, 0), below the broken one, survives.
		Assert.True(mg.map[2, 3] != null);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ABallThatTouchesThePlayerEndsTheGame(bool dirt) {
		MainGame mg = Play();
		// This is straight above the player at (-3, -2).
		Drop(mg, dirt ? mg.spawn[0].dg : mg.spawn[0].mb, -3, 0);
		Wait(30);
		Assert.Equal(MainGame.gamestates.GameOver, mg.currentState);
		Assert.Equal("hit", mg.sfx.played);
	}

	[Fact]
	public void ReachingTheCartridgeWinsTheLevelAndTenWinTheGame() {
		MainGame mg = Play();
		// Moves the cartridge into the cell at (-2, -2) and empties that cell, so walking right
		// reaches it.
		Object.FindObjectsOfType<Cartridge>().Single().transform.position = new Vector3(-2, -2, 0);
		Object.Destroy(mg.map[0, 1].gameObject);
		Input.held.Add("d");
		Wait(5);
		Assert.Equal(MainGame.gamestates.win, mg.currentState);
		Assert.Equal("cartridge", mg.sfx.played);
		Input.held.Clear();
		Wait(1);
		Assert.Contains("You managed to get 1!\nBut you can get 9 more...", Engine.screen);
		Click("Next");
		Wait(1);
		Assert.Equal(2, mg.Level);
		Assert.Equal(MainGame.gamestates.play, mg.currentState);
		Assert.Equal(25, Object.FindObjectsOfType<DigBlock>().Length);
		Assert.Single(Object.FindObjectsOfType<Cartridge>());

		// Forcing level 10 and the win state shows the final screen.
		mg.Level = 10;
		mg.currentState = MainGame.gamestates.win;
		Wait(1);
		Assert.Contains("You stole 10!\nYou Win!.", Engine.screen);
		Click("Awesome");
		Assert.Equal(MainGame.gamestates.credits, mg.currentState);
	}

	[Fact]
	public void FallingOffTheBarEndsTheGameAndClearsTheLevel() {
		MainGame mg = Play();
		Drop(mg, mg.spawn[0].dg, 2, 2);
		// Walking left leads off the left bar. 150 frames are 3 s of falling.
		Input.held.Add("a");
		Wait(150);
		Assert.Equal(MainGame.gamestates.GameOver, mg.currentState);
		Assert.True(mg.pl.transform.position.y <= -15);
		Assert.Empty(Object.FindObjectsOfType<DigBlock>());
		Assert.Empty(Object.FindObjectsOfType<Cartridge>());
		Assert.Empty(Balls(mg));
		Click("Play again");
		Assert.Equal(MainGame.gamestates.title, mg.currentState);
	}
}
