/*
 * Spawns one collectable powerup at a time on the upcoming road piece and applies its timed effect
 * to the player. OnSpawn rolls a chance and a random kind, then instantiates the matching prefab.
 * Update spins the item and, when bAnimateRenderer is set, blinks the player's renderer.
 * OnActivation takes the lifetime from the saved upgrade level, sets flags on the PlayerController
 * and starts OnExpiration. OnExpiration waits out the lifetime, switches the effect off, then
 * waits immunityTime more before clearing the shield, the blinking and the spawn state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerupManager : MonoBehaviour {
	//Public variables available in editor
	[HideInInspector] public float powerupLifetime;
	/// <summary>
	/// Set true by OnActivation and cleared when the lifetime ends. OnSpawn will not spawn while it
	/// is true.
	/// </summary>
	[SerializeField] private bool hasActivated;
	/// <summary>
	/// Set when a prefab is placed. It is cleared only by RemoveUnusedPowerup or at the very end of
	/// OnExpiration.
	/// </summary>
	[HideInInspector] public bool hasSpawned;
	private bool canSpawn;

	#region Prefabs Storage
	private RoadSpawnner roadSpawner;
	public GameObject RunnerPrefab;
	public GameObject MagnetPrefab;
	public GameObject ShieldPrefab;
	public GameObject X2Prefab;
	private GameObject EagleGO;
	public GameObject EagleGOPrefab;
	#endregion

	//Equipped powerups
	public Constants.PowerUps powerupType;

	
	//Player controller to access values during activation of powers
	public PlayerController playerController;
	private GameObject powerupGO;
	/// <summary>
	/// Assigned in Start, so SharedInstance returns null until this component's Start has run.
	/// </summary>
	private static PowerupManager instance;
	public bool hasPlayerReachedTheTop;
	public bool bAnimateRenderer;
	/// <summary>
	/// Base duration in seconds. The active lifetime is this value multiplied by (upgrade level +
	/// 1).
	/// </summary>
	public float lifetime = 4.0f;
	
	#region Eagle specific variables
	private Constants.PowerUps lastPowerup 									= Constants.PowerUps.NONE;
	public bool isPlayerOnGround 											= true;
	public float maxFlightHeight 											= 6.0f;
	private Vector3 playerPositionWithEagle									= Vector3.zero;
	public float transitionTime 											= 5;
	#endregion
	
	/// <summary>
	/// Holds the speed saved before the runner boost so it can be restored; it stays 28 until the
	/// first boost.
	/// </summary>
	private float lastSpeed 												= 28;
	public int rendererBlinkSpeed 											= 20;

	// Increase when player walks on the road
	public float immunityTime 												= 2;


	#region Getters and Setters
	public bool HasActivated {
		get {
			return hasActivated;
		}
	}
	public bool CanSpawn {
		get {
			return canSpawn;
		}
	}
	public static PowerupManager SharedInstance {
		get {
			return instance;
		}
	}
	#endregion
	void Start () {
		instance = this;
		hasPlayerReachedTheTop = false;
		isPlayerOnGround = true;
		playerPositionWithEagle = Vector3.zero;
		playerController = FindObjectOfType(typeof(PlayerController)) as PlayerController; //Description: Locate the player controller in the scene
		lastSpeed = 28;
		roadSpawner = FindObjectOfType(typeof(RoadSpawnner)) as RoadSpawnner;
		hasSpawned = false;

	}

	void Update () {
		Rotate();
		AnimateRenderer();
	}

	/// <summary>
	/// rotate the spawned powerup
	/// </summary>
	void Rotate(){
		if(hasSpawned && powerupGO){
			// Spins the item at 100 × 3 = 300 degrees per second about the vertical axis, scaled
			// by Time.deltaTime so the rate does not depend on frame rate.
			powerupGO.transform.Rotate(Vector3.up * Time.deltaTime * 100 * 3);
		}
	}
	/// <summary>
	/// generate a random number 4...last argument for random generation exclusive
	/// </summary>
	private bool CanSpawnPowerup(){
		// The int overload excludes 500, giving 0 to 499. Remainders 5 and 6 each occur 71 times,
		// so the chance is 142/500, about 28%.
		return Random.Range(0,500) % 7 > 4;
	}
	
	private Constants.PowerUps GetPowerup(){
		// The int overload returns 0 to 3. A cast value that matches none of InstantiatePowerUp's
		// cases makes it return false.
		return (Constants.PowerUps) Random.Range(0,4);
	}
	
	private bool InstantiatePowerUp(Constants.PowerUps powerup, Vector3 _position){
		// Keeps the road's x and z but fixes the height at 3.5.
		_position = new Vector3(_position.x,3.5f,_position.z);
		switch(powerup){
			case Constants.PowerUps.X2:
				powerupGO = Instantiate(X2Prefab,_position,Quaternion.identity) as GameObject;
				break;
			case Constants.PowerUps.MAGNET:
				powerupGO = Instantiate(MagnetPrefab,_position,Quaternion.identity) as GameObject;
				break;
			case Constants.PowerUps.RUNNER:
				powerupGO = Instantiate(RunnerPrefab,_position,Quaternion.identity) as GameObject;
				break;
			case Constants.PowerUps.SHIELD:
				powerupGO = Instantiate(ShieldPrefab,_position,Quaternion.identity) as GameObject;
				break;
			default:
				return false;
		}
		// Reports whether an object now exists; OnSpawn stores this result in hasSpawned.
		return powerupGO != null;
	}

	public void OnSpawn(){
		// The random roll happens only when no powerup is active or waiting. A missing next road
		// cancels the spawn after the roll.
		if(hasActivated) return;
		if(hasSpawned) return;
		if(!CanSpawnPowerup()) return;
		if(!roadSpawner.NextRoad) return;

		powerupType = GetPowerup();
		hasSpawned = InstantiatePowerUp(powerupType,roadSpawner.NextRoad.transform.position);
	}

	public void OnActivation(Constants.PowerUps _powerupType, Vector3 position)
	{
		this.hasActivated = true;
		try{
			// Uses the kind stored by OnSpawn, cast to index the saved levels. For example, level
			// 2 with a lifetime of 4 gives (2 + 1) × 4 = 12 seconds.
			this.powerupLifetime = (float)(PlayerInfo.SharedInstance().powerLevelIndex[(int)this.powerupType]+1) * lifetime;
		}catch{
			// If the lookup throws, the base lifetime is kept and the method returns before
			// applying any effect or scheduling expiry.
			this.powerupLifetime = lifetime;
			return;
		}
		
		
		switch(this.powerupType){
			case Constants.PowerUps.MAGNET:
				//Implementation
				playerController.isMagnetPowerActivated = true;
				playerController.magnetEffect.SetActive(true);
				break;
			case Constants.PowerUps.RUNNER:
				//Implementation
				playerController.isShieldActivated = true;
				playerController.canAutoTurn = true;
				// The current speed is saved before the boost to 68 so that OnExpiration can put
				// it back.
				lastSpeed = playerController.speed;
				playerController.speed = 68f;
				playerController.SpeedEffect.SetActive(true);
				playerController.canChangeCameraFOV =true;
			break;
			case Constants.PowerUps.SHIELD:
				//Implementation
				playerController.isShieldActivated = true;
				playerController.collider.isTrigger = false;
				playerController.shieldEffect.SetActive(true);
				break;
			case Constants.PowerUps.X2:
				//Implementation
				playerController.is2XPowerActivated = true;
				break;
		}
		StartCoroutine(OnExpiration());
	}
	
	public IEnumerator OnExpiration()
	{
		// Phase one: the effect lasts powerupLifetime seconds.
		yield return new WaitForSeconds(this.powerupLifetime);
		this.powerupLifetime = 0;
		this.hasActivated = false;
		playerController.canChangeCameraFOV = false;
		playerController.powerupType = Constants.PowerUps.NONE;
		switch(this.powerupType){
			case Constants.PowerUps.MAGNET:
				playerController.isMagnetPowerActivated = false;
				playerController.magnetEffect.SetActive(false);
				break;
			case Constants.PowerUps.RUNNER:
				// Runner and shield keep isShieldActivated true and start the blinking, which
				// gives a grace period after the visible effect ends.
				playerController.isShieldActivated = true;
				playerController.canAutoTurn = false;
				playerController.canChangeCameraFOV =false;
				playerController.SpeedEffect.SetActive(false);
				bAnimateRenderer = true;
				break;
			
			case Constants.PowerUps.SHIELD:
				playerController.isShieldActivated = true;
				playerController.shieldEffect.SetActive(false);
				bAnimateRenderer = true;
				break;
			case Constants.PowerUps.X2:
				playerController.is2XPowerActivated = false;
				break;
		}
		
		{
			// Phase two: immunityTime more seconds pass before the shield, blinking and spawn
			// state are cleared.
			yield return new WaitForSeconds(immunityTime);
		}
		// Puts back the speed saved in OnActivation only when powerupType casts to 0.
		if((int)powerupType == 0)
		{
			playerController.speed = lastSpeed;
		}
		playerController.isShieldActivated = false;
		isPlayerOnGround = true;
		bAnimateRenderer = false;
		// Blinking may have left the renderer hidden, so it is forced visible here.
		if(playerController.rendererObject)playerController.rendererObject.SetActive( true);
		hasActivated = false;
		// Clearing hasSpawned here is what lets OnSpawn place the next powerup.
		hasSpawned = false;
		powerupType = Constants.PowerUps.NONE;

	}

	/// <summary>
	/// Delete the game object that were not used 
	/// </summary>
	public void RemoveUnusedPowerup() {
		// Does nothing when no item exists; otherwise it destroys the item and allows a new spawn.
		if(!powerupGO) return;
		Destroy(powerupGO);
		hasSpawned = false;
	}
	public void AnimateRenderer() {
		if(!bAnimateRenderer) return;
		if(!playerController.rendererObject) return;
		// The sine of Time.time × 20 is negative half the time, so the renderer hides and
		// reappears once every 2π / 20 ≈ 0.31 seconds.
		if(Mathf.Sin(Time.time * rendererBlinkSpeed) < 0) {
			playerController.rendererObject.SetActive(false);
		}else {
			playerController.rendererObject.SetActive(true);
		}
	}
}
