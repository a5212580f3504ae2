/*
 * Acts as a static hub through which parts of the game announce happenings and subscribe to them
 * without holding references to one another. Each event has exactly one matching RaiseOn method,
 * which takes the same arguments in the same order. A C# event with no subscribers is null, so the
 * check in each method is what stops raising an unheard event from throwing. Listeners run in the
 * order they subscribed, and an exception in one stops the rest and escapes to the caller. Because
 * the events are static, an object that subscribes stays referenced and keeps being called until
 * it unsubscribes.
 */
using System;
using UnityEngine;

/// <summary>
/// Game-wide events. Each RaiseOn... method calls the listeners of its event, if there are any.
/// </summary>
public static class GameEvents {
	public static event Action<bool> onGameOver;
	public static event Action<Transform, AlienName> onBlastEnemy;
	/// <summary>
	/// Arguments arrive as type, price and isTouchFromMain, in the parameter order of
	/// RaiseOnUIWeaponSelected.
	/// </summary>
	public static event Action<WeaponType, int, bool> onUIWeaponSelected;
	public static event Action<GameSpeed> onGameSpeedChange;
	public static event Action onEnemyReachTarget;
	public static event Action<Transform, AlienName> onEnemyDestroy;
	public static event Action<Transaction, float, Weapon> onWeaponTransist;
	public static event Action<int> onWaveDefeted;
	public static event Action<bool> onGamePause;
	/// <summary>
	/// Activation and deactivation are separate events carrying the same power type, so a listener
	/// that tracks an active power needs both.
	/// </summary>
	public static event Action<Power.SpecialPowerTypes> onPowerActivate;
	public static event Action<Power.SpecialPowerTypes> onPowerDeactivate;
	public static event Action<int> onLevelSelected;
	public static event Action<bool> onWaveStateChange;
	public static event Action<int> onNewWaveLaunch;
	public static event Action<int> onLevelHealthChange;
	/// <summary>
	/// Money is passed as a float, unlike the int count carried by onStarUpdated.
	/// </summary>
	public static event Action<float> onMoneyUpdated;
	public static event Action<int> onStarUpdated;
	public static event Action<bool, Transform> onRealWeaponTouch;
	public static event Action<Weapon> onWeaponDestroy;
	/// <summary>
	/// Damage sends the hit Transform, while onHealthZero below sends only an int instance id, so a
	/// listener handling both must match by id rather than by reference.
	/// </summary>
	public static event Action<GameActor, Transform> onHealthDamage;
	public static event Action<GameActor, int> onHealthZero;
	/// <summary>
	/// The in-range and out-of-range events share the same Weapon and Enemy argument pair, so a
	/// listener can add a pair on one and remove it on the other.
	/// </summary>
	public static event Action<Weapon, Enemy> onInRange;
	public static event Action<Weapon, Enemy> onOutOfRange;
	public static event Action<bool> onPowerupViewActive;
	public static event Action onGameQuit;

	public static void RaiseOnGameOver (bool isWon) {
		if (onGameOver != null) onGameOver (isWon);
	}

	public static void RaiseOnBlastEnemy (Transform transformInstance, AlienName alienName) {
		if (onBlastEnemy != null) onBlastEnemy (transformInstance, alienName);
	}

	public static void RaiseOnUIWeaponSelected (WeaponType weaponType, int weaponPrice, bool isTouchFromMain) {
		if (onUIWeaponSelected != null) onUIWeaponSelected (weaponType, weaponPrice, isTouchFromMain);
	}

	public static void RaiseOnGameSpeedChange (GameSpeed gameSpeed) {
		if (onGameSpeedChange != null) onGameSpeedChange (gameSpeed);
	}

	public static void RaiseOnEnemyReachTarget () {
		if (onEnemyReachTarget != null) onEnemyReachTarget ();
	}

	public static void RaiseOnEnemyDestroy (Transform enemy, AlienName alienName) {
		if (onEnemyDestroy != null) onEnemyDestroy (enemy, alienName);
	}

	public static void RaiseOnWeaponTransist (Transaction transactionStatus, float transactionAmount, Weapon weapon) {
		if (onWeaponTransist != null) onWeaponTransist (transactionStatus, transactionAmount, weapon);
	}

	public static void RaiseOnWaveDefeted (int defetedWave) {
		if (onWaveDefeted != null) onWaveDefeted (defetedWave);
	}

	public static void RaiseOnGamePause (bool isPause) {
		if (onGamePause != null) onGamePause (isPause);
	}

	public static void RaiseOnPowerActivate (Power.SpecialPowerTypes powerType) {
		if (onPowerActivate != null) onPowerActivate (powerType);
	}

	public static void RaiseOnPowerDeactivate (Power.SpecialPowerTypes powerType) {
		if (onPowerDeactivate != null) onPowerDeactivate (powerType);
	}

	public static void RaiseOnLevelSelected (int levelNo) {
		if (onLevelSelected != null) onLevelSelected (levelNo);
	}

	public static void RaiseOnWaveStateChange (bool isWaveStart) {
		if (onWaveStateChange != null) onWaveStateChange (isWaveStart);
	}

	public static void RaiseOnNewWaveLaunch (int newWaveNo) {
		if (onNewWaveLaunch != null) onNewWaveLaunch (newWaveNo);
	}

	public static void RaiseOnLevelHealthChange (int newHealth) {
		if (onLevelHealthChange != null) onLevelHealthChange (newHealth);
	}

	public static void RaiseOnMoneyUpdated (float updatedMoney) {
		if (onMoneyUpdated != null) onMoneyUpdated (updatedMoney);
	}

	public static void RaiseOnStarUpdated (int updatedStar) {
		if (onStarUpdated != null) onStarUpdated (updatedStar);
	}

	public static void RaiseOnRealWeaponTouch (bool isTouch, Transform weapon) {
		if (onRealWeaponTouch != null) onRealWeaponTouch (isTouch, weapon);
	}

	public static void RaiseOnWeaponDestroy (Weapon weapon) {
		if (onWeaponDestroy != null) onWeaponDestroy (weapon);
	}

	public static void RaiseOnHealthDamage (GameActor whichActor, Transform trans) {
		if (onHealthDamage != null) onHealthDamage (whichActor, trans);
	}

	/// <summary>
	/// The id is forwarded as given, and nothing here checks it against a live object.
	/// </summary>
	public static void RaiseOnHealthZero (GameActor actor, int transformInstanceId) {
		if (onHealthZero != null) onHealthZero (actor, transformInstanceId);
	}

	public static void RaiseOnInRange (Weapon weapon, Enemy enemy) {
		if (onInRange != null) onInRange (weapon, enemy);
	}

	public static void RaiseOnOutOfRange (Weapon weapon, Enemy enemy) {
		if (onOutOfRange != null) onOutOfRange (weapon, enemy);
	}

	public static void RaiseOnPowerupViewActive (bool isActive) {
		if (onPowerupViewActive != null) onPowerupViewActive (isActive);
	}

	/// <summary>
	/// Takes no arguments, like RaiseOnEnemyReachTarget, so listeners learn only that the event
	/// happened.
	/// </summary>
	public static void RaiseOnGameQuit () {
		if (onGameQuit != null) onGameQuit ();
	}
}
