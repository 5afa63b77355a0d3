/*
 * Holds the player state that other scripts reach through FindObjectOfType: two player forms,
 * human and penguin, with one active at a time, plus the respawn point, hint text and pause flag.
 * Transforming swaps the active form at the same pose, spawns particles and may queue a voice joke
 * after a one-second delay. Update counts down the slip respawn, the joke delays and the transform
 * cooldown. It also handles R to reset the puzzle and Escape to pause.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Random = UnityEngine.Random;

public class GameEngine : MonoBehaviour 
{
	public GameObject transformParticlesPrefab;
	public SlipFall slipFallPrefab;

	public AudioClip transformSound;
	public AudioClip slipSound;
	public AudioClip[] slipJokes;
	public AudioClip[] penguinJokes;
	public AudioClip[] humanJokes;
	public float humanJokeCooldown;
	public float penguinJokeCooldown;
	
	public GameObject humanForm;
	public GameObject penguinForm;
	public ThirdPersonUserControl humanControl;
	public ThirdPersonUserControl penguinControl;

	public float slipJokeChance = 1;
	public float humanJokeChance = 1;
	public float penguinJokeChance = 1;

	public bool isPenguin;
	public float respawnTimer;
	public Vector3 respawnPosition = Vector3.zero;
	public Quaternion respawnRotation = Quaternion.identity;

	
	private const float _transformCooldownPeriod = 1;
	public float transformCooldown;
	
	public Vector3 lastTeleportPosition = Vector3.zero;
	public Quaternion lastTeleportRotation = Quaternion.identity;

	public string hint;
	public bool isPaused;
	public bool allowControl = true;

	/// <summary>
	/// Sets both forms' controllers together, so the control state carries over when a transform
	/// swaps the active form.
	/// </summary>
	public void AllowControl(bool allow)
	{
		humanControl.allowControl = allow;
		penguinControl.allowControl = allow;
		allowControl = allow;
	}
	
	public void ChangeToHuman()
	{
		// Turning back only works once transformCooldown has run out, one second after the last
		// transform.
		if (isPenguin && transformCooldown <= 0)
		{
			humanForm.transform.position = penguinForm.transform.position;
			humanForm.transform.rotation = penguinForm.transform.rotation;
			humanForm.SetActive(true);
			penguinForm.SetActive(false);

			GameObject p = Instantiate(transformParticlesPrefab, humanForm.transform.position, Quaternion.identity);
			p.transform.SetParent(humanForm.transform, true);	
			Destroy(p, 2);
			SoundManager.PlaySound(transformSound, Camera.main.transform.position, 1, 0);
			isPenguin = false;
			transformCooldown = _transformCooldownPeriod;
			
			// Passing this roll only starts a one-second delay. When that delay expires in Update,
			// HumanJoke rolls again against the same chance.
			if (Random.value < humanJokeChance) {
				humanJokeCooldown = 1;   
			}
		}
	}
	
	public void ChangeToPenguin()
	{
		// Unlike ChangeToHuman, this ignores the cooldown, and calls made while already a penguin
		// do nothing. The cooldown only silences the sound.
		if (!isPenguin)
		{
			penguinForm.transform.position = humanForm.transform.position;
			penguinForm.transform.rotation = humanForm.transform.rotation;
			penguinForm.SetActive(true);
			humanForm.SetActive(false);
			
			GameObject p = Instantiate(transformParticlesPrefab, humanForm.transform.position, Quaternion.identity);
			p.transform.SetParent(penguinForm.transform, true);	
			Destroy(p, 2);

			if (transformCooldown <= 0)
			{
				SoundManager.PlaySound(transformSound, Camera.main.transform.position, 1, 0);
			}
			
			isPenguin = true;
			transformCooldown = _transformCooldownPeriod;
			
			if (Random.value < penguinJokeChance) {
				penguinJokeCooldown = 1;   
			}
		}
	}
	
	public Transform GetPlayerTransform()
	{
		if (isPenguin)
		{
			return penguinForm.transform;
		}
		else
		{
			return humanForm.transform;
		}
	}
	
	/// <summary>
	/// Restores the human form at respawnPosition whichever form was active.
	/// </summary>
	public void RespawnPlayer()
	{
		humanForm.transform.position = respawnPosition;
		humanForm.transform.rotation = respawnRotation;
		penguinForm.SetActive(false);
		humanForm.SetActive(true);
		isPenguin = false;
	}
	
	/// <summary>
	/// Sends the player back to the last teleport destination and returns every Pushable to its
	/// start position.
	/// </summary>
	public void ResetPuzzle()
	{
		respawnPosition = lastTeleportPosition;
		respawnRotation = lastTeleportRotation;
		
		RespawnPlayer();
		
		Pushable[] pushables = FindObjectsOfType<Pushable>();
		foreach (Pushable pushable in pushables)
		{
			pushable.Reset();
		}
	}
	
	public void SlipAndFall(Vector3 respawnPosition)
	{
		if (!isPenguin)
		{
			humanForm.SetActive(false);
			
			// Spawns the slipping body at the hidden human's pose. It is destroyed after three
			// seconds, the same moment respawnTimer runs out and Update respawns the player.
			SlipFall sf = Instantiate(slipFallPrefab, humanForm.transform.position, humanForm.transform.rotation);
			sf.Slip();
			SoundManager.PlaySound(slipSound, Camera.main.transform.position, 1, 0);

			Destroy(sf.gameObject, 3);
			respawnTimer = 3;
			this.respawnPosition = respawnPosition;
			respawnRotation = humanForm.transform.rotation;
		}
	}

	public void TeleportPlayer(Vector3 position, Quaternion rotation)
	{
		Transform playerTransform = GetPlayerTransform();
		
		playerTransform.position = position;
		playerTransform.rotation = rotation;

		lastTeleportPosition = position;
		lastTeleportRotation = rotation;
	}

	public void TogglePause() {
		Debug.Log(allowControl);
		Debug.Log(isPaused);

		// Pausing is refused while control is already off, such as during a cutscene, but
		// unpausing always works. Pausing removes control and unpausing gives it back.
		if (allowControl || isPaused) {
			isPaused ^= true;
			Debug.Log(isPaused);
			AllowControl(!isPaused);
		}
	}

	void HumanJoke() {
		if (Random.value < humanJokeChance) {
			int soundIndex = Random.Range(0, humanJokes.Length);
			// Each played joke makes the next one less likely: a chance of 1 drops to 0.8, then to
			// 0.64.
			humanJokeChance *= 0.8f;
			SoundManager.PlaySound(humanJokes[soundIndex], Camera.main.transform.position, 1, 0);   
		}
	}
	
	void PenguinJoke() {
		if (Random.value < penguinJokeChance) {
			int soundIndex = Random.Range(0, penguinJokes.Length);
			penguinJokeChance *= 0.9f;
			SoundManager.PlaySound(penguinJokes[soundIndex], Camera.main.transform.position, 1, 0);   
		}
	}
	
	void SlipJoke() {
		if (Random.value < slipJokeChance) {
			int soundIndex = Random.Range(0, slipJokes.Length);
			slipJokeChance *= 0.9f;
			SoundManager.PlaySound(slipJokes[soundIndex], Camera.main.transform.position, 1, 0);   
		}
	}
	
	void Update()
	{
		// respawnTimer is above zero only after SlipAndFall; the respawn fires on the frame the
		// timer crosses zero.
		if (respawnTimer > 0)
		{
			respawnTimer -= Time.deltaTime;
			if (respawnTimer <= 0) {
				SlipJoke();
				RespawnPlayer();
			}
		}
		
		if (penguinJokeCooldown > 0) {
			penguinJokeCooldown -= Time.deltaTime;
			if (penguinJokeCooldown <= 0)
				PenguinJoke();
		}
		
		if (humanJokeCooldown > 0) {
			humanJokeCooldown -= Time.deltaTime;
			if (humanJokeCooldown <= 0)
				HumanJoke();
		}
		// Falls below zero without limit; the transform methods only check whether it is at or
		// below zero.
		transformCooldown -= Time.deltaTime;
		
		if (Input.GetKeyDown(KeyCode.R))
		{
			ResetPuzzle();
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			TogglePause();
		}
	}
}
