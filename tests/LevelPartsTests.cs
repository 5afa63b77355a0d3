/*
 * Tests the level's parts by loading the level through LevelTest, moving objects or sending
 * trigger messages, stepping frames and reading the state that results: the moonbeam's line
 * points, the door, hint text, block sound, coin rotation and one-shot sounds. Each Step call runs
 * frames of 0.1 s, and elapsed times add up across the calls within a test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelPartsTests : LevelTest
{
	private static Vector3[] Beam()
	{
		LineRenderer line = Find<Moonbeam>().lineRenderer;
		return Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray();
	}

	[Fact]
	public void BeamBouncesOffTheReflectorOntoTheButton()
	{
		Step(0.1f);

		// One frame of 0.1 s is enough for the beam to be built: it starts at (10,1,10), turns at
		// x 19.5 and ends at z 0.5.
		Assert.Equal(new[] { new Vector3(10, 1, 10), new Vector3(19.5f, 1, 10), new Vector3(19.5f, 1, 0.5f) }, Beam());
	}

	[Fact]
	public void BeamStopsAtABlockerAReflectorsBackOrAfterAHundredUnits()
	{
		// Single throws unless exactly one collider sits on the layer, so the reflector is picked
		// by layer 10 and the blocker by layer 9.
		GameObject reflector = Object.FindObjectsOfType<Collider>().Single(c => c.gameObject.layer == 10).gameObject;
		Transform blocker = Object.FindObjectsOfType<Collider>().Single(c => c.gameObject.layer == 9).transform;
		blocker.position = new Vector3(15, 1, 10);
		Step(0.1f);
		Assert.Equal(new[] { new Vector3(10, 1, 10), new Vector3(14.5f, 1, 10) }, Beam());

		blocker.position = new Vector3(-10, 1, 0);
		reflector.transform.rotation = Quaternion.Euler(0, 45, 0);
		Step(0.1f);
		Assert.Equal(new[] { new Vector3(10, 1, 10), new Vector3(19.5f, 1, 10) }, Beam());

		Find<Moonbeam>().transform.rotation = Quaternion.Euler(0, -90, 0);
		Step(0.1f);
		// Turned away from every object, the beam runs 100 units, from x 10 to x -90.
		Assert.Equal(new[] { new Vector3(10, 1, 10), new Vector3(-90, 1, 10) }, Beam());
	}

	[Fact]
	public void ButtonSinksTheDoorAndRemovesItAfterFiveSeconds()
	{
		DoorButton button = Find<DoorButton>();
		GameObject door = button.door;
		Step(1);

		Assert.True(button.doorSound.isPlaying);
		Assert.Equal(0.5f, door.transform.position.y, 3);
		// Step(1) is ten frames, and 38 more bring the clock to 4.8 s, when the door must still
		// exist; five more bring it to 5.3 s, when it must be gone.
		Step(3.8f);
		// UnityEngine.Object's overloaded equality reports a destroyed object as null, which
		// Assert.Null would not see.
		Assert.True(door != null);
		Step(0.5f);
		Assert.True(door == null);
	}

	[Fact]
	public void HintZoneShowsItsHintUntilLeft()
	{
		HintGiver zone = Find<HintGiver>();
		Send("OnTriggerEnter", zone, engine.humanForm);
		Step(0.1f);
		Assert.Equal(zone.hint, Find<HintView>().hintText.text);

		Send("OnTriggerExit", zone, engine.humanForm);
		Step(0.1f);
		Assert.Equal("", Find<HintView>().hintText.text);
	}

	[Fact]
	public void LeavingAZoneKeepsTheHintOfAZoneEnteredSince()
	{
		HintGiver first = Find<HintGiver>();
		HintGiver second = Object.Instantiate(first);
		second.hint = "Push the block.";
		Send("OnTriggerEnter", first, engine.humanForm);
		Send("OnTriggerEnter", second, engine.humanForm);
		Send("OnTriggerExit", first, engine.humanForm);
		Step(0.1f);

		Assert.Equal("Push the block.", Find<HintView>().hintText.text);
	}

	[Fact]
	public void MovedBlockPlaysItsSoundButNotInTheFirstSecond()
	{
		Pushable block = Find<Pushable>();
		Step(0.5f);
		block.transform.position = new Vector3(6, 1, 5);
		Step(0.1f);
		Assert.False(block.audio.isPlaying);

		Step(0.5f);
		block.transform.position = new Vector3(7, 1, 5);
		Step(0.1f);
		Assert.True(block.audio.isPlaying);
	}

	[Fact]
	public void RotatorTurnsByAngleSpeedASecond()
	{
		Rotator coin = Find<Rotator>();
		// Engine.Step runs a single frame of 0.25 s, so an angle of 90 means 360 degrees a second,
		// and forward rotated by it points along +x.
		Engine.Step(0.25f);

		Assert.Equal(90, coin.angle, 3);
		Assert.Equal(new Vector3(1, 0, 0), coin.transform.localRotation * Vector3.forward);
	}

	[Fact]
	public void SoundManagerPlaysAOneShotSoundAndRemovesItAfterTheClip()
	{
		// 22050 samples at 44100 Hz make a clip of 0.5 s, so the sound object still exists after
		// 0.5 s and is destroyed by 0.6 s.
		AudioClip clip = AudioClip.Create("Clip", 22050, 1, 44100, false);
		SoundManager.PlaySound(clip, new Vector3(1, 2, 3), 0.5f, 0.25f);
		AudioSource sound = Object.FindObjectsOfType<AudioSource>().Single(s => s.clip == clip);

		Assert.Equal("one shot sound", sound.name);
		Assert.Equal(new Vector3(1, 2, 3), sound.transform.position);
		Assert.Equal(0.5f, sound.volume);
		Assert.Equal(0.25f, sound.spatialBlend);
		Assert.True(sound.isPlaying);
		Step(0.5f);
		Assert.True(sound != null);
		Step(0.1f);
		Assert.True(sound == null);
	}
}
