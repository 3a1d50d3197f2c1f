/*
 * Drives the example game through Play strings, the same ones the console accepts, and checks the
 * menu, movement, health, checkpoint, finish and level-saving behaviour through the state the stub
 * engine exposes. The constructor calls Boot, which reloads the menu and clears PlayerPrefs, so
 * each test starts from scene 0 with no saved level. The static helper properties look objects up
 * again on each read, so they follow the Player object rebuilt when a level loads.
 */
using UnityEngine;
using Xunit;
using static Game;

public class GameTests {
	public GameTests () => Boot();

	static GameObject Player => GameObject.Find("Player");
	static Vector3 Position => Player.transform.position;
	static Vector3 Velocity => Player.GetComponent<Rigidbody>().velocity;
	static Health Health => Player.GetComponent<Health>();
	static int Loaded => Application.loadedLevel;
	static int Saved => PlayerPrefs.GetInt("Level");
	static Light Light (string name) => GameObject.Find(name).GetComponent<Light>();
	static void Begin () => Play("click=Begin 30");
	/// <summary>
	/// Feeds Horizontal=1 one frame at a time until the ball reaches x; it loops forever if the
	/// ball never gets there.
	/// </summary>
	static void RollTo (float x) {
		while (Position.x < x) Play("Horizontal=1");
	}
	/// <summary>
	/// Returns the change in velocity over the input's frames plus one more frame without input.
	/// </summary>
	static Vector3 Push (string input) {
		var velocity = Velocity;
		Play(input);
		Play("");
		return Velocity - velocity;
	}

	[Fact]
	public void BeginFlashesAndLoadsTheSavedLevel () {
		PlayerPrefs.SetInt("Level", 2);
		Play("click=Begin 5");
		Assert.True(Light("Start").intensity > 1 && Light("Restart").intensity < 1 && Light("Quit").intensity < 1);
		Play("click=Quit 30");
		Assert.False(Application.quitting || Cursor.visible);
		Assert.Equal(2, Loaded);
	}

	[Fact]
	public void RestartResetsProgress () {
		PlayerPrefs.SetInt("Level", 2);
		Play("click=Restart 30");
		Assert.Equal((1, 1), (Loaded, Saved));
	}

	[Fact]
	public void QuitEndsTheRun () {
		Play("click=Quit 5");
		Assert.True(Light("Quit").intensity > 1 && Light("Start").intensity < 1);
		Play("30");
		Assert.True(Application.quitting && Cursor.visible);
	}

	[Fact]
	public void KeysPushTheBall () {
		Begin();
		float ground = Push("Horizontal=1").x;
		Assert.True(Push("10 Vertical=1").y > 0);
		Assert.InRange(Push("Horizontal=1").x, 0.01f, ground - 0.01f);
		Assert.True(Light("Player").intensity > 1);
	}

	[Fact]
	public void StopFreezesTheBall () {
		Begin();
		Push("10 Horizontal=1");
		var velocity = Velocity;
		Play("Stop");
		var position = Position;
		Play("10 Stop Horizontal=1");
		Assert.Equal(position, Position);
		Assert.True(Health.health < 1);
		Play("");
		Assert.Equal(velocity, Velocity);
		Player.GetComponent<PlayerMove>().canStop = false;
		Play("Stop");
		Assert.False(Player.GetComponent<PlayerMove>().stopped);
	}

	[Fact]
	public void TouchDragPushesTheBall () {
		Begin();
		Play("touch=100,100");
		Play("5 touch=150,100");
		Assert.True(Velocity.x > 0 && Velocity.y == 0);
		// The stick is drawn centred on where the touch began: 100 minus half its 32-pixel width
		// gives x 84.
		Assert.Contains(GUI.drawn, d => d.texture == stick && d.rect.x == 100 - stick.width / 2);
		Play("");
		Assert.Equal(Vector3.zero, Push("5"));
		Assert.DoesNotContain(GUI.drawn, d => d.texture == stick);
	}

	[Fact]
	public void CameraFollowsAndTilts () {
		Begin();
		Play("20 Horizontal=1");
		var cam = Camera.main.transform;
		Assert.InRange(cam.position.x, 0.1f, Position.x - 0.1f);
		Play("60 Stop");
		Assert.Equal(0, (Position + cam.GetComponent<CamFollow>().offset - cam.position).magnitude, 2);
		Play("mouse=800,0");
		// The mouse at (800, 0) is a corner of the stub's 800 by 600 screen; the expected 10 on
		// each axis matches the tilt set in Level.
		Assert.Equal(new Vector3(10, 10, 0), cam.localEulerAngles);
	}

	[Fact]
	public void HealthDrainsAndRespawns () {
		Begin();
		Play("40 Vertical=-1");
		float health = Health.health;
		Play("");
		float drop = health - Health.health;
		Play("Space");
		Assert.True(drop > 0 && health - drop - Health.health > 4 * drop);
		var color = Light("Player").color;
		Play("30 Space");
		Assert.Equal(Health.fallbackRespawnPoint.position, Position);
		Assert.Equal(Vector3.zero, Velocity);
		Assert.NotEqual(color, Light("Player").color);
		Assert.Equal(Position + new Vector3(0, 2, -10), Camera.main.transform.position);
	}

	[Fact]
	public void DamageZoneDrainsHealth () {
		Begin();
		// The player's 2-wide trigger meets the 1-wide damage zone at x 4 once its centre passes 4
		// - 1.5 = 2.5, so at x 2 health is still full.
		RollTo(2);
		Assert.Equal(1, Health.health);
		RollTo(6);
		Assert.True(Health.health < 1);
	}

	[Fact]
	public void CheckpointSetsTheRespawnPoint () {
		Begin();
		RollTo(6);
		Assert.Equal("Checkpoint1", Health.respawnPoint.gameObject.name);
		Assert.NotEqual(1, Light("Checkpoint1").intensity);
		// By x 8 the trigger overlaps Checkpoint2 at x 9, which it reaches from 7.5 on.
		RollTo(8);
		Assert.Equal(1, Light("Checkpoint1").intensity);
		Play("30 Stop Space");
		Assert.Equal(GameObject.Find("Checkpoint2").transform.position, Position);
	}

	static void Finish () {
		// 10.6 is just past the finish trigger's reach of 10.5, yet one more frame must not load
		// the next level while ten more frames do.
		RollTo(10.6f);
		int level = Loaded;
		Play("");
		Assert.Equal(level, Loaded);
		Play("10 Horizontal=1");
		Assert.NotEqual(level, Loaded);
	}

	[Fact]
	public void FinishSavesAndLoadsTheNextLevel () {
		Begin();
		Finish();
		Assert.Equal((2, 2), (Loaded, Saved));
		Finish();
		// From scene 2, the last one, finishing loads scene 0 and saves 3.
		Assert.Equal((0, 3), (Loaded, Saved));
		Application.LoadLevel(1);
		Play("");
		Finish();
		Assert.Equal(3, Saved);
		Play("2 Escape");
		Begin();
		Assert.Equal(1, Loaded);
	}

	[Fact]
	public void EscapeGoesBackToTheMenu () {
		Begin();
		Play("2 Escape");
		Assert.Equal(0, Loaded);
	}

	[Fact]
	public void ColorMatchTakesThePlayersColor () {
		Begin();
		var color = Light("Lamp").color;
		Play("30 Space");
		Assert.NotEqual(color, Light("Lamp").color);
		Assert.Equal(Light("Player").color, Light("Lamp").color);
	}

	[Fact]
	public void OverlayDarkensAsHealthFalls () {
		Begin();
		Play("5 Space");
		Assert.Equal(1 - Health.health, GUI.drawn.Find(d => d.texture != stick).texture.GetPixel(0, 0).a, 3);
	}
}
