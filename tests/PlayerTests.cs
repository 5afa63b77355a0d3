/*
 * Tests the player's two forms, human and penguin, and the controls around them, with the level
 * loaded through LevelTest. Changes come from putting a form into the beam with IntoBeam, from
 * trigger messages sent to the coin, slip point, lift or form, or from frames stepped with keys
 * pressed. The asserts read the engine's form flags, positions, spawned children and audio
 * sources. Several tests rely on the one-second window after a change that the engine keeps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests : LevelTest
{
	[Fact]
	public void MoonbeamTurnsTheHumanIntoAPenguin()
	{
		// The human's rotation is set first so the penguin can be checked to face the same way
		// after the swap.
		engine.humanForm.transform.rotation = Quaternion.Euler(0, 30, 0);
		IntoBeam(engine.humanForm);

		Assert.True(engine.isPenguin);
		Assert.True(engine.penguinForm.activeSelf);
		Assert.False(engine.humanForm.activeSelf);
		Assert.Equal(new Vector3(15, 1, 10), engine.penguinForm.transform.position);
		Assert.Equal(Quaternion.Euler(0, 30, 0) * Vector3.forward, engine.penguinForm.transform.rotation * Vector3.forward);
		Transform particles = Object.FindObjectsOfType<Transform>().Single(t => t.parent == engine.penguinForm.transform);
		Assert.Equal("TransformParticles", particles.name);
		Assert.True(Playing(engine.transformSound));
		Assert.True(engine.penguinJokeCooldown > 0);
		// The particle child spawned on the penguin is destroyed within two seconds.
		Step(2);
		Assert.True(particles == null);
	}

	[Fact]
	public void SilverCoinTurnsThePenguinBack()
	{
		IntoBeam(engine.humanForm);
		// IntoBeam already stepped 0.1 s, so this brings the time since the change to 1.2 s, past
		// the one second in which changing back is refused.
		Step(1.1f);
		engine.penguinForm.transform.position = new Vector3(5, 1, -5);
		Send("OnTriggerEnter", Find<SilverCoin>(), engine.penguinForm);

		Assert.False(engine.isPenguin);
		Assert.True(engine.humanForm.activeSelf);
		Assert.False(engine.penguinForm.activeSelf);
		Assert.Equal(new Vector3(5, 1, -5), engine.humanForm.transform.position);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.parent == engine.humanForm.transform);
		Assert.True(Playing(engine.transformSound));
	}

	[Fact]
	public void NoChangeBackAndNoSoundWithinOneSecondOfAChange()
	{
		IntoBeam(engine.humanForm);
		engine.penguinForm.transform.position = new Vector3(5, 1, -5);
		// 0.1 s plus 0.5 s is still inside the window, so the coin is ignored; the next 0.6 s
		// brings it to 1.2 s and the coin works.
		Step(0.5f);
		Send("OnTriggerEnter", Find<SilverCoin>(), engine.penguinForm);
		Assert.True(engine.isPenguin);

		Step(0.6f);
		Send("OnTriggerEnter", Find<SilverCoin>(), engine.penguinForm);
		Assert.False(engine.isPenguin);

		// One transform-sound source exists both before and after re-entering the beam 0.1 s after
		// the change back, so that change happens but adds no sound.
		Assert.Single(Object.FindObjectsOfType<AudioSource>(), s => s.clip == engine.transformSound);
		IntoBeam(engine.humanForm);
		Assert.True(engine.isPenguin);
		Assert.Single(Object.FindObjectsOfType<AudioSource>(), s => s.clip == engine.transformSound);
	}

	[Fact]
	public void HumanSlipsAndRespawnsAtTheRespawnPoint()
	{
		engine.humanForm.transform.position = new Vector3(-5, 1, -5);
		Send("OnTriggerEnter", Find<SlipPoint>(), engine.humanForm);

		Assert.False(engine.humanForm.activeSelf);
		SlipFall fall = Find<SlipFall>();
		Assert.Equal(new Vector3(-5, 1, -5), fall.transform.position);
		float speed = fall.slipPoints.Max(body => body.velocity.magnitude);
		Assert.InRange(speed, 10, 20);
		Assert.Single(fall.slipPoints, body => body.velocity.magnitude > 0);
		// The prefab's bodies stay at rest, so the speed is given only to one body of the spawned
		// copy.
		Assert.DoesNotContain(engine.slipFallPrefab.slipPoints, body => body.velocity.magnitude > 0);
		Assert.True(Playing(engine.slipSound));

		Step(3.1f);
		Assert.True(engine.humanForm.activeSelf);
		Assert.Equal(new Vector3(-5, 1, -8), engine.humanForm.transform.position);
		Assert.True(fall == null);
		Assert.Contains(engine.slipJokes, Playing);
		Assert.Equal(0.9f, engine.slipJokeChance, 5);
	}

	[Fact]
	public void PenguinDoesNotSlip()
	{
		IntoBeam(engine.humanForm);
		Send("OnTriggerEnter", Find<SlipPoint>(), engine.penguinForm);

		Assert.True(engine.penguinForm.activeSelf);
		Assert.Null(Find<SlipFall>());
		Assert.False(Playing(engine.slipSound));
	}

	[Fact]
	public void LiftMovesThePlayerToTheNextLevelAndResetReturnsThere()
	{
		Pushable block = Find<Pushable>();
		Send("OnTriggerEnter", Find<LiftTrigger>(), engine.humanForm);

		Assert.Equal(new Vector3(0, 1, -50), engine.humanForm.transform.position);
		Assert.Equal(new Vector3(0, 0, -1), engine.humanForm.transform.rotation * Vector3.forward);
		Assert.True(Find<LiftTrigger>().teleportAudio.isPlaying);
		Assert.Contains(Object.FindObjectsOfType<CutsceneManager>(), c => c.name == "LiftCutscene");

		IntoBeam(engine.humanForm);
		block.transform.position = new Vector3(7, 1, 5);
		// R is pressed with the player a penguin and the block moved; the reset brings back the
		// human at the lift's destination and the block at (5,1,5).
		Step(0.1f, KeyCode.R);

		Assert.False(engine.isPenguin);
		Assert.True(engine.humanForm.activeSelf);
		Assert.Equal(new Vector3(0, 1, -50), engine.humanForm.transform.position);
		Assert.Equal(new Vector3(5, 1, 5), block.transform.position);
	}

	[Fact]
	public void EscapeTogglesPauseAndTheMenu()
	{
		// The opening cutscene is dismissed first, since Escape is refused while it runs.
		DismissCutscene();
		GameObject menu = Find<PauseMenuView>().pauseMenuObject;

		Step(0.1f, KeyCode.Escape);
		Assert.True(engine.isPaused);
		// Pausing clears allowControl on humanControl, and unpausing sets the engine's own
		// allowControl.
		Assert.False(engine.humanControl.allowControl);
		Assert.True(menu.activeSelf);

		Step(0.1f, KeyCode.Escape);
		Assert.False(engine.isPaused);
		Assert.True(engine.allowControl);
		Assert.False(menu.activeSelf);
	}

	[Fact]
	public void PauseIsRefusedDuringACutsceneButUnpauseIsNot()
	{
		Step(0.1f, KeyCode.Escape);
		Assert.False(engine.isPaused);

		DismissCutscene();
		Step(0.1f, KeyCode.Escape);
		// With control taken away while paused, Escape still unpauses, so the refusal holds only
		// for pausing.
		engine.AllowControl(false);
		Step(0.1f, KeyCode.Escape);
		Assert.False(engine.isPaused);
	}

	[Fact]
	public void CameraFollowsTheActiveForm()
	{
		IntoBeam(engine.humanForm);
		engine.penguinForm.transform.position = new Vector3(3, 1, 7);
		Step(0.1f);

		Assert.Equal(new Vector3(3, 10, 7), Find<CameraManager>().transform.position);
	}

	[Fact]
	public void ZLatchesTheBlockAndZAgainReleasesIt()
	{
		Pushable block = Find<Pushable>();
		PlayerLatchControl latch = engine.humanForm.GetComponent<PlayerLatchControl>();
		// The trigger message goes to the form with the block's collider, which lets Z latch the
		// block.
		engine.humanForm.SendMessage("OnTriggerEnter", block.GetComponent<Collider>());
		Step(0.1f, KeyCode.Z);

		FixedJoint joint = block.GetComponent<FixedJoint>();
		Assert.Same(engine.humanForm.GetComponent<Rigidbody>(), joint.connectedBody);
		Assert.True(Playing(latch.latchSound));

		Step(0.1f, KeyCode.Z);
		Assert.Null(block.GetComponent<FixedJoint>());
		Assert.True(Playing(latch.unlatchSound));
	}

	[Fact]
	public void DisablingTheFormReleasesTheLatch()
	{
		Pushable block = Find<Pushable>();
		engine.humanForm.SendMessage("OnTriggerEnter", block.GetComponent<Collider>());
		Step(0.1f, KeyCode.Z);
		engine.humanForm.SetActive(false);
		Step(0.1f);

		Assert.Null(block.GetComponent<FixedJoint>());
		Assert.True(Playing(engine.humanForm.GetComponent<PlayerLatchControl>().unlatchSound));
		Assert.Null(engine.humanForm.GetComponent<PlayerLatchControl>().latchableObject);
	}

	[Fact]
	public void AJokeOfTheRightListPlaysOneSecondAfterAChange()
	{
		IntoBeam(engine.humanForm);
		engine.penguinForm.transform.position = new Vector3(5, 1, -5);
		// 0.1 s plus 0.8 s is 0.9 s, so no penguin joke yet; 0.2 s more passes the one-second mark
		// and one plays.
		Step(0.8f);
		Assert.DoesNotContain(engine.penguinJokes, Playing);
		Step(0.2f);
		Assert.Contains(engine.penguinJokes, Playing);
		// After its joke the penguin chance reads 0.9, and after the human joke below the human
		// chance reads 0.8.
		Assert.Equal(0.9f, engine.penguinJokeChance, 5);

		Send("OnTriggerEnter", Find<SilverCoin>(), engine.penguinForm);
		Step(1.1f);
		Assert.Contains(engine.humanJokes, Playing);
		Assert.Equal(0.8f, engine.humanJokeChance, 5);
	}

	[Fact]
	public void NoJokeAtChanceZero()
	{
		engine.penguinJokeChance = 0;
		IntoBeam(engine.humanForm);
		Step(1.5f);

		Assert.DoesNotContain(engine.penguinJokes, Playing);
		// With chance zero no joke plays and the cooldown stays at zero.
		Assert.Equal(0, engine.penguinJokeCooldown);
	}
}
