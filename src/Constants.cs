/*
 * Holds the game's settings in one class: string keys for weapons, pools, managers and sounds,
 * animator hashes, per-alien speed, reward and health tables, weapon costs and upgrade levels, and
 * screen positions for UI elements. Members marked const are fixed at compile time. The public
 * static fields are ordinary mutable fields, set once when the class is first used, and any code
 * can reassign them at runtime. The class holds no logic; its values only matter through the code
 * that reads them.
 */
using UnityEngine;

/// <summary>
/// A plain class rather than a static one, so it can be instantiated, although every member is
/// const or static and needs no instance.
/// </summary>
public class Constants
{
	/// <summary>
	/// A const bool, so any check on it is fixed at compile time; changing it needs a rebuild
	/// rather than a runtime assignment.
	/// </summary>
	public const bool IS_TEST_MONEY_BUTTONS = false;
	public static string LASER_WEAPON = "LaserWeapon";
	public static string FLAME_WEAPON = "FlameWeapon";
	public static string FREEZER_WEAPON = "FreezerWeapon";
	public static string MISSILE_GUN_WEAPON = "MissileGunWeapon";
	public static string TANK_WEAPON = "TankWeapon";
	public static string WAVE_WEAPON = "WaveWeapon";
	public static string WEAPON_PLACE_POINTS = "WeaponPlacePoints";
	public static string MANAGERS = "Managers";

	/// <summary>
	/// Speed-multiplier labels kept as plain strings; this class does no parsing of them.
	/// </summary>
	public static string ONE_X = "1X";
	public static string TWO_X = "2X";
	public static string FOUR_X = "4X";
	public static string EIGHT_X = "8X";

	public static string LEVEL_MANAGER = "LevelManager";

	public const bool SHOW_WEAPON_UPGRADE_NOTIFICATION = true;

	//for Weapon Upgrades Levels
	public const bool IS_ZOOM_ENABLED = true;
	public const int FLYING_ALIENS_SOUND_COUNT_THRESHOLD = 8;
	//Laze wepon Upgrades
	public const int LAZER_WEAPON_UP_1_LEVEL = 3;
	public const int LAZER_WEAPON_UP_2_LEVEL = 13;

	//Freezer wepon Upgrades
	public const int FREEZER_WEAPON_UP_1_LEVEL = 7;
	public const int FREEZER_WEAPON_UP_2_LEVEL = 12;

	//Missile / tanker wepon Upgrades
	public const int MISSILE_WEAPON_UP_1_LEVEL = 5;
	public const int MISSILE_WEAPON_UP_2_LEVEL = 15;

	//Missile / tanker wepon Upgrades
	public const int TANKER_WEAPON_UP_1_LEVEL = 8;
	public const int TANKER_WEAPON_UP_2_LEVEL = 18;

	//Sonice Wave wepon Upgrades
	public const int WAVE_WEAPON_UP_1_LEVEL = 11;
	public const int WAVE_WEAPON_UP_2_LEVEL = 17;

	//Flame wepon Upgrades
	public const int FLAME_WEAPON_UP_1_LEVEL = 10;
	public const int FLAME_WEAPON_UP_2_LEVEL = 16;

	/// <summary>
	/// Copies of Unity's built-in colours taken once at class initialisation; reassigning one of
	/// these fields does not change what Color.white and the others return.
	/// </summary>
	public static Color WHITE_COLOR = Color.white;
	public static Color CYNE_COLOR = Color.cyan;
	public static Color RED_COLOR = Color.red;
	public static Color GREEN_COLOR = Color.green;
	public static Color GRAY_COLOR = Color.gray;
	public static Color YELLO_COLOR = Color.yellow;

	//AnimatorStates
	public static int SHOW = Animator.StringToHash ("Show");
	public static int HIDE = Animator.StringToHash ("Hide");
	public static int FIRE = Animator.StringToHash ("Fire");
	public static int BLAST = Animator.StringToHash ("Blast");

	/// <summary>
	/// Tuning thresholds are mutable floats rather than const, so they can be adjusted while the
	/// game runs.
	/// </summary>
	public static float WEAPON_TOUCH_Y_OFFSET = 3; 
	public static float WEAPON_TOUCH_Y_MINIMIZE_SCREEN_THRESHOLD = 20; 
	public static float WEAPON_PLACEMENT_DISTANCE_THRESHOLD = 0.6f; 
	public static float BULLET_DESTROY_DISTANCE_THRESHOLD = 0.5f; 

	public static string ENEMIES_POOL = "Enemies"; 
	public static string BULLETS_POOL = "Bullets"; 

	/// <summary>
	/// The standard layout mirrors repair and sell on the x axis at -1.1 and 1.1. The corner layout
	/// moves both onto the y axis at -1.2 and 1.8, so that pair is not symmetric.
	/// </summary>
	public static Vector3 STNDARD_REPAIR_BUTTON_POSITION = new Vector3(-1.1f, 0, 0); 
	public static Vector3 STNDARD_SELL_BUTTON__POSITION = new Vector3(1.1f, 0, 0); 
	public static Vector3 CORNER_REPAIR_BUTTON_POSITION = new Vector3(0, -1.2f, 0); 
	public static Vector3 CORNER_SELL_BUTTON__POSITION = new Vector3(0, 1.8f, 0); 

	public static Vector3 POWERUPS_PANEL_POS = new Vector3(11.71f, 1.712655f, 0); 



	public static int BLAST_POWER_TIME = 30; 
	public static int FREEZE_POWER_TIME = 30; 

	//Unlocking Money plus 
	public static int MONEY_POWER_UNLOCK_STARS = 20; 

	//Unlocking level
	public static int LEVEL_UNLOCK_STARS = 20; 
	/// <summary>
	/// These flags are static rather than const, so unlike IS_TEST_MONEY_BUTTONS they can be
	/// changed at runtime.
	/// </summary>
	public static bool TEST_TUTORIAL = true; 
	public static bool TEST_LEVELS = false; 

	public static bool IS_ACHIEVEMENT_SYSTEM_ENABLED = true; 

	#region Aliens Speeds
	/// <summary>
	/// The alien tables are keyed only by the number in each field name, with no array. Adding an
	/// alien type means adding a field in each of the three regions. Speeds here range from 0.5 for
	/// ALIEN10 to 3 for ALIEN8.
	/// </summary>
	public static float ALIEN1_SPEED = 1; 
	public static float ALIEN2_SPEED = 1; 
	public static float ALIEN3_SPEED = 1.5f; 
	public static float ALIEN4_SPEED = 1f; 
	public static float ALIEN5_SPEED = 2; 
	public static float ALIEN6_SPEED = 1.5f; 
	public static float ALIEN7_SPEED = 0.75f; 
	public static float ALIEN8_SPEED = 3; 
	public static float ALIEN9_SPEED = 0.75f; 
	public static float ALIEN10_SPEED = 0.5f; 
	public static float ALIEN11_SPEED = 1f; 
	public static float ALIEN12_SPEED = 1f; 
	public static float ALIEN13_SPEED = 1.5f; 
	public static float ALIEN14_SPEED = 1; 
	public static float ALIEN15_SPEED = 1; 
	#endregion

	#region Aliens Rewards
	/// <summary>
	/// Rewards are floats, though every value given is a whole number.
	/// </summary>
	public static float ALIEN1_MONEY = 2; 
	public static float ALIEN2_MONEY = 1; 
	public static float ALIEN3_MONEY = 2; 
	public static float ALIEN4_MONEY = 1; 
	public static float ALIEN5_MONEY = 4; 
	public static float ALIEN6_MONEY = 4; 
	public static float ALIEN7_MONEY = 4; 
	public static float ALIEN8_MONEY = 1f; 
	public static float ALIEN9_MONEY = 5; 
	public static float ALIEN10_MONEY = 6; 
	public static float ALIEN11_MONEY = 10; 
	public static float ALIEN12_MONEY = 10; 
	public static float ALIEN13_MONEY = 10; 
	public static float ALIEN14_MONEY = 10; 
	public static float ALIEN15_MONEY = 20; 
	#endregion

	#region Aliens Health
	/// <summary>
	/// Health rises to 2000 for ALIEN15 but not in strict order: ALIEN12 at 200 is below ALIEN11 at
	/// 1000.
	/// </summary>
	public static float ALIEN1_HEALTH = 20; 
	public static float ALIEN2_HEALTH = 10; 
	public static float ALIEN3_HEALTH = 30; 
	public static float ALIEN4_HEALTH = 10; 
	public static float ALIEN5_HEALTH = 40; 
	public static float ALIEN6_HEALTH = 90; 
	public static float ALIEN7_HEALTH = 90; 
	public static float ALIEN8_HEALTH = 150; 
	public static float ALIEN9_HEALTH = 300; 
	public static float ALIEN10_HEALTH = 600; 
	public static float ALIEN11_HEALTH = 1000; 
	public static float ALIEN12_HEALTH = 200; 
	public static float ALIEN13_HEALTH = 400; 
	public static float ALIEN14_HEALTH = 1000; 
	public static float ALIEN15_HEALTH = 2000; 
	#endregion

	#region Weapon Costs
	/// <summary>
	/// Only the tank has extra cost tiers: 300, 350 and 400, rising by 50 per step.
	/// </summary>
	public static int LASER_WEAPON_COST = 30; 
	public static int FREEZER_WEAPON_COST = 80; 
	public static int FLAME_WEAPON_COST = 100; 
	public static int MISSILE_WEAPON_COST = 120;
	public static int TANK_WEAPON_COST = 300; 
	public static int TANK_WEAPON_COST_UP1 = 350; 
	public static int TANK_WEAPON_COST_UP2 = 400; 
	public static int WAVE_WEAPON_COST = 200; 
	#endregion

	//Unlocking Levels
	public static int WAVE_WEAPON_UNLOCK_STARS = 20; 

	#region Weapon Damages

	/// <summary>
	/// Across the three flame tiers the fire-rate value falls (1, 0.85, 0.7) while damage rises by
	/// 2 per tier (2, 4, 6).
	/// </summary>
	public static float FLAME_POST_FIRE_RATE_UP1 = 1; 
	public static float FLAME_POST_FIRE_RATE_UP2 = 0.85f; 
	public static float FLAME_POST_FIRE_RATE_UP3 = 0.7f; 

	public static int FLAME_POST_FIRE_DAMAGE_UP1 = 2; 
	public static int FLAME_POST_FIRE_DAMAGE_UP2 = 4; 
	public static int FLAME_POST_FIRE_DAMAGE_UP3 = 6; 
	#endregion

	public static bool BLAST_ENEMY_ON_BLASTPOWER = false; 
	public static float BLAST_INTENSITY = 200; 


	/// <summary>
	/// The six weapon UI slots share y = -6.85, the same value as GAME_BUTTONS_Y_POS. They step
	/// left in x from 13.54 to 5.55, and the hide position at x = 16 lies right of slot 1.
	/// </summary>
	public static Vector3 WEAPON_UI_HIDE_POS = new Vector3(16, -6.85f, 0);
	public static Vector3 WEAPON_UI_1_POS = new Vector3(13.54f, -6.85f, 0);
	public static Vector3 WEAPON_UI_2_POS = new Vector3(12, -6.85f, 0);
	public static Vector3 WEAPON_UI_3_POS = new Vector3(10.54f, -6.85f, 0);
	public static Vector3 WEAPON_UI_4_POS = new Vector3(9, -6.85f, 0);
	public static Vector3 WEAPON_UI_5_POS = new Vector3(7.5f, -6.85f, 0);
	public static Vector3 WEAPON_UI_6_POS = new Vector3(5.55f, -6.85f, 0);
	/// <summary>
	/// The hidden y of -8.5 sits 1.65 below the shown y of -6.85.
	/// </summary>
	public static float GAME_BUTTONS_Y_HIDE_POS = -8.5f;
	public static float GAME_BUTTONS_Y_POS = -6.85f;

	/// <summary>
	/// Hidden and shown positions differ only in x, -11.7 against -8.84, a shift of 2.86.
	/// </summary>
	public static Vector3 GAME_STASTICS_HIDE_POS = new Vector3(-11.7f, 6.15f, 0);
	public static Vector3 GAME_STASTICS_POS = new Vector3(-8.84f, 6.15f, 0);

	//Sound categories
	public const string GAME_MUSIC_CATEGORY = "GameMusic";
	public const string WEAPONS_SFX_CATEGORY = "WeaponsSFX";
	public const string PARTICLES_SFX_CATEGORY = "ParticlesSFX";
	public const string ALIENS_SFX_CATEGORY = "AliensSFX";
	public const string UI_SFX_CATEGORY = "UISFX";


	//Sound TAGs
	public const string MAIN_MUSIC = "AlienAttake";
	public const string LEVEL_BG_MUSIC = "LevelMusic";

	public const string LASER_SFX = "LaserFire";
	public const string FLAME_START_SFX = "Flame_Start";
	public const string FLAME_LOOP_SFX = "Flame_Loop";
	public const string FLAME_END_SFX = "Flame_End";
	public const string MISSILE_FIRE_SFX = "MissileFire";
	public const string TANK_FIRE_SFX = "TankFire";
	public const string WAVE_FIRE_SFX = "WaveFire";

	public const string BLAST_SFX = "Blast";
	public const string TWISTER_SFX = "Twister";
	public const string WIND_STROME_SFX = "WindStrome";
	public const string ICE_BALL_BLAST = "IceBallBlast";
	public const string SHIELD_SFX = "Shield";

	public const string LAND_ALIEN_DEATH_SFX_1 = "LandAliensDath1";
	public const string LAND_ALIEN_DEATH_SFX_2 = "LandAliensDath2";
	public const string ALIEN_SHOOT = "AlienShoot";

	//Other SFX
	public const string UI_BUTTON_SFX = "Button";
	public const string STAR_SFX = "StarSFX";

	//Added new flying Aliens SFX
	public const string FLYING_ALIENS_SFX1 = "Flying1";
	public const string FLYING_ALIENS_SFX2 = "Flying2";
	public const string FLYING_ALIENS_SFX3 = "Flying3";
	public const string FLYING_ALIENS_DEATH = "FlyingAliensDeath";


	public const int MONEY_PLUS_HIGHLIGHT_THRESHOLD = 10;

}
