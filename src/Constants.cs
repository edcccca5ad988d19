/*
 * Holds the game's shared enums, tuning constants, save-key strings and a few static settings that
 * can change at run time, all reached through the type rather than a component. Enums that start
 * with NONE = -1 put their first real member at 0, and those that end in COUNT give the number of
 * members before it.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
	/// <summary>
	/// Members carry numeric values that are read by casting to int; IDLE is 0, and the others rise
	/// to POWERUP at 68.
	/// </summary>
	public enum Speed
	{
		IDLE = 0,
		SLOW = 28,
		MEDIUM = 38,
		HIGH = 48,
		POWERUP = 68
	}

	public enum ObstacleType
	{
		NONE = -1,
		STATIC,
		MOVEABLE,
	}

	public enum ObstacleFunction
	{
		NONE = -1,
		JUMP,
		SLIDE,
		TILT,
	}

	public enum ObstacleSpawnPosition
	{
		NONE = -1,
		LEFT_OR_FAR_LEFT,
		CENTRE_OR_FRONT,
		RIGHT_OR_FAR_RIGHT,
	}

	public enum ObstacleMovingDirection
	{
		NONE = -1,
		AWAY,
		TOWARD,
		ACROSS,
	}

	/// <summary>
	/// COUNT is 4, the number of packs, so it can size arrays or bound loops over them.
	/// </summary>
	public enum InAppPurchasePacks
	{
		PACK_1,
		PACK_2,
		PACK_3,
		PACK_4,

		COUNT
	}

	public enum DeathType
	{
		NONE = -1,
		BROKEN_ROAD,
		RUN_OVER,
		MONSTER,
	}

	public enum CandyHost
	{
		OBSTACLE,
		ROAD,
	}

	/// <summary>
	/// NONE is 0 here, not -1, so FULL is 4 and COUNT is 5.
	/// </summary>
	public enum UpgradeLevel
	{
		NONE = 0,
		LOW,
		MEDIUM,
		HIGH,
		FULL,
		COUNT,
	}

	public enum RoadType
	{
		NONE = -1,
		STRAIGHT,
		LEFT,
		RIGHT,
		T_JUNTION,
		BROKEN,
		LEFT_CURVE,
		RIGHT_CURVE,

		COUNT,
	}

	/// <summary>
	/// Each value is 20 above the one before it, ending at 100, in an order that differs from
	/// PowerUps.
	/// </summary>
	public enum PowerUpProbability
	{
		RUNNER = 20,
		EAGLE = 40,
		SHIELD = 60,
		X2 = 80,
		MAGNET = 100,
	}
	
	/// <summary>
	/// Values are set by hand from 0 to 4, so COUNT is 5 and each member can index a five-slot
	/// array.
	/// </summary>
	public enum PowerUps {
		
		NONE = -1,
		RUNNER 	= 0,
		SHIELD 	= 1,
		MAGNET  = 2,
		X2 		= 3,
		EAGLE 	= 4,
		
		COUNT,
	}

	/// <summary>
	/// Slots of PlayerInfo.powerLevelIndex, in the order of PowerUps.
	/// </summary>
	public enum PowerProgress
	{
		Runner,
		Shield,
		Magnet,
		Doubler,
		Eagle,
	}

	/// <summary>
	/// The runner power-up is the one that carries the player over a broken road.
	/// </summary>
	public enum PowerUpType
	{
		/// <summary>
		/// Because of the cast, PATHSHIELD always equals RUNNER's value, currently 0.
		/// </summary>
		PATHSHIELD = (int)PowerUps.RUNNER,
	}

	public enum YesOrNo
	{
		NO = 0,
		YES = 1,
	}

	public enum WorldType
	{
		NONE = -1,
		COUNTRY_SIDE,
		DEEP_FOREST,
		DESERT,
		SNOW,

		COUNT,
	}
	
	public const float POWERUPS_TIMER = 4.0f;
	public const float POWERUPS_YPOS = 3.5f;
	
	public const float PLAYER_MAX_SPEED = 30.0f;
	public const float PLAYER_SPEED_INCREMENT = 0.005f;
	
	public const int ROTATION_SPEED = 300;
	
	public const int OBSTACLE_COUNT = 7;
	

	// XML
	public const string xmlBestScore			= "bestScore";
	/// <summary>
	/// These strings are keys for stored player values; if one is changed, lookups no longer match
	/// values stored under the old string.
	/// </summary>
	public const string xmlMostLollies			= "mostLollies";
	public const string xmlFarthestDistance		= "farthestDistance";
	public const string xmlTotalLollies			= "totalLollies";
	public const string xmlTotalDistance		= "totalDistance";
	public const string xmlTotalTimeInSeconds	= "totalTimeInSeconds";
	public const string xmlCharacterIndex		= "characterIndex";
	public const string xmlRunnerLevel			= "runnerLevel";
	public const string xmlMagnetLevel			= "magnetLevel";
	public const string xmlShieldLevel			= "shieldLevel";
	public const string xmlEagleLevel			= "eagleLevel";
	public const string xmlX2Level				= "x2Level";
	public const string xmlSfx					= "Sfx";
	public const string xmlMusic				= "Music";
	public const string xmlFBLiked				= "FBLiked";
	public const string xmlTwitterFollowed		= "TwitterFollowed";
	public const string xmlComic				= "Comic";
	public const string xmlFBAuthorize			= "FBAuthorize";
	public const string xmlTwitterAuthorize		= "TwitterAuthorize";
	public const string xmlSarahUnlocked		= "SarahUnlocked";
	public const string xmlSeanUnlocked			= "SeanUnlocked";
	public const string xmlLastTapjoyPoints		= "LastTapjoyPoints";
	
	public const bool IS_DEBUG = false;
	
	public const bool IS_SOUND_ON = true;
	/// <summary>
	/// Unlike the consts above, these statics can change at run time and keep their values across
	/// scene loads for the life of the process.
	/// </summary>
	public static int lastLevelIndex = 0;
	public static bool sound = true;
	public static bool vibrate = true;
	public static bool music = true;
}
