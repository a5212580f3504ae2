using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the five special powers of a level. InGameView spends the counts and calls the Activate
/// methods; each activation raises onPowerActivate and each end raises onPowerDeactivate.
/// Blast and freeze last as long as InGameView's timer, the shield as long as the blast,
/// twister until every TwisterMover is back at its path's start, money until the next sale; a
/// level left by Retry, Home or Next ends them all.
/// </summary>
public class PowerManager : Singleton<PowerManager>
{
	[System.Serializable]
	public class SpecialPower
	{
		public bool isActive;
	}

	[System.Serializable]
	public class ShieldPower : SpecialPower
	{
		/// <summary>
		/// Each covered weapon's health as of the last Update; a hit puts it back.
		/// </summary>
		internal Dictionary<Health, float> coveredHealth = new Dictionary<Health, float>();

		public void AddShield(Weapon weapon)
		{
			Health health = weapon.GetComponent<Health>();
			coveredHealth[health] = health.health;
		}
	}

	public SpecialPower blastPower = new SpecialPower();
	public SpecialPower freezePower = new SpecialPower();
	public ShieldPower shieldPower = new ShieldPower();
	public SpecialPower moneyPower = new SpecialPower();

	/// <summary>
	/// Sent down each enemy path from its end; needs a TwisterMover with speed above 0.
	/// </summary>
	public GameObject twisterPrefab;
	/// <summary>
	/// How far from a tap an alien still takes the blast, in world units.
	/// </summary>
	private float blastTouchRadius = 0.5f;

	private int _totalTwisters;
	/// <summary>
	/// Twisters still on their way. Each TwisterMover counts itself off; at 0 the power ends.
	/// </summary>
	public int totalTwisters
	{
		get{ return _totalTwisters; }
		set
		{
			_totalTwisters = Mathf.Max(value, 0);
			if(_totalTwisters == 0)
			{
				GameEvents.RaiseOnPowerDeactivate(Power.SpecialPowerTypes.Twister);
			}
		}
	}

	private List<Enemy> frozenEnemies = new List<Enemy>();

	#region Unity EventHandlers
	void OnEnable()
	{
		GameEvents.onHealthDamage += OnHealthDamage;
		GameEvents.onWeaponTransist += OnWeaponTransist;
	}

	void OnDisable()
	{
		GameEvents.onHealthDamage -= OnHealthDamage;
		GameEvents.onWeaponTransist -= OnWeaponTransist;
	}

	void Update()
	{
		if(blastPower.isActive && !Singleton<GameManager>.Instance.isGamePaused && Utility.GetTouchUpState())
		{
			BlastTappedAlien(Utility.GetTouchPositionRelativeToWorldSpace(Utility.GetTouchPosition()));
		}

		// Sold or destroyed weapons drop out; the others keep this frame's health (a repair counts).
		if(shieldPower.isActive)
		{
			foreach(Health health in new List<Health>(shieldPower.coveredHealth.Keys))
			{
				if(health == null)
					shieldPower.coveredHealth.Remove(health);
				else
					shieldPower.coveredHealth[health] = health.health;
			}
		}
	}
	#endregion

	#region Activations
	public void ActivateBlastPower()
	{
		blastPower.isActive = true;
		StartCoroutine(EndAfter(Power.SpecialPowerTypes.Blast, Constants.BLAST_POWER_TIME));
		GameEvents.RaiseOnPowerActivate(Power.SpecialPowerTypes.Blast);
	}

	/// <summary>
	/// One twister per distinct spline of the level's Ways. Every tap sends a new set.
	/// </summary>
	public void ActivateTwisterPower()
	{
		List<CurvySpline> paths = new List<CurvySpline>();
		foreach(Way way in FindObjectsOfType<Way>())
		{
			foreach(CurvySpline spline in way.randomPaths.path)
			{
				if(spline != null && !paths.Contains(spline))
					paths.Add(spline);
			}
		}

		Singleton<SoundManager>.Instance.PlaySFX(Constants.TWISTER_SFX);
		GameEvents.RaiseOnPowerActivate(Power.SpecialPowerTypes.Twister);
		totalTwisters += paths.Count;
		foreach(CurvySpline spline in paths)
		{
			GameObject twister = (GameObject)Instantiate(twisterPrefab, spline.Interpolate(1f), Quaternion.identity);
			TwisterMover mover = twister.GetComponent<TwisterMover>();
			mover.path = spline;
			mover.StartTwister();
		}
	}

	/// <summary>
	/// GameManager pauses the wave on this activation and starts it again on the end.
	/// </summary>
	public void ActivateFreezePower()
	{
		freezePower.isActive = true;
		frozenEnemies.Clear();
		foreach(Transform alien in Singleton<GameManager>.Instance.GetSpawnedEnemies())
		{
			Enemy enemy = alien.GetComponent<Enemy>();
			enemy.PowerFreeze();
			frozenEnemies.Add(enemy);
		}
		// The same time as InGameView's timer: 10 seconds in the tutorial.
		StartCoroutine(EndAfter(Power.SpecialPowerTypes.Freeze, Singleton<DataManager>.Instance.tutorial ? 10 : Constants.FREEZE_POWER_TIME));
		Singleton<SoundManager>.Instance.PlaySFX(Constants.ICE_BALL_BLAST);
		GameEvents.RaiseOnPowerActivate(Power.SpecialPowerTypes.Freeze);
	}

	/// <summary>
	/// Covers the weapons in play; weapons placed while it lasts add themselves.
	/// </summary>
	public void ActivateShieldPower()
	{
		shieldPower.isActive = true;
		foreach(Weapon weapon in FindObjectsOfType<Weapon>())
		{
			if(weapon.isActive && weapon.isPlaced)
				shieldPower.AddShield(weapon);
		}
		StartCoroutine(EndAfter(Power.SpecialPowerTypes.Shield, Constants.BLAST_POWER_TIME));
		Singleton<SoundManager>.Instance.PlaySFX(Constants.SHIELD_SFX);
		GameEvents.RaiseOnPowerActivate(Power.SpecialPowerTypes.Shield);
	}

	/// <summary>
	/// UIManager prices the next sale at full cost while this is active.
	/// </summary>
	public void ActivateMoneyPower()
	{
		moneyPower.isActive = true;
		GameEvents.RaiseOnPowerActivate(Power.SpecialPowerTypes.Money);
	}

	/// <summary>
	/// Ends whatever power is running, as its own end does.
	/// </summary>
	public void EndPowers()
	{
		StopAllCoroutines();
		foreach(TwisterMover twister in FindObjectsOfType<TwisterMover>())
		{
			Destroy(twister.gameObject);
		}
		if(totalTwisters > 0)
			totalTwisters = 0;
		if(blastPower.isActive)
			EndPower(Power.SpecialPowerTypes.Blast);
		if(freezePower.isActive)
			EndPower(Power.SpecialPowerTypes.Freeze);
		if(shieldPower.isActive)
			EndPower(Power.SpecialPowerTypes.Shield);
		if(moneyPower.isActive)
			EndPower(Power.SpecialPowerTypes.Money);
	}
	#endregion

	#region Private Methods
	private void BlastTappedAlien(Vector3 tapPosition)
	{
		int alienLayers = 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("FlyingEnemy");
		Collider2D nearest = null;
		foreach(Collider2D alien in Physics2D.OverlapCircleAll(tapPosition, blastTouchRadius, alienLayers))
		{
			if(nearest == null || Vector2.Distance(alien.transform.position, tapPosition) < Vector2.Distance(nearest.transform.position, tapPosition))
				nearest = alien;
		}
		if(nearest == null)
			return;

		Health health = nearest.GetComponent<Health>();
		// Damage equal to the current health blasts the alien outright.
		health.OnDamage(Constants.BLAST_ENEMY_ON_BLASTPOWER ? health.health : Constants.BLAST_INTENSITY);
		Singleton<SoundManager>.Instance.PlaySFX(Constants.BLAST_SFX);
	}

	/// <summary>
	/// Counts whole seconds as InGameView's timer does, holding while the wave is paused.
	/// </summary>
	private IEnumerator EndAfter(Power.SpecialPowerTypes powerType, int seconds)
	{
		while(seconds > 0)
		{
			while(Singleton<GameManager>.Instance.isCurrentWaveIsPaused)
				yield return null;

			yield return new WaitForSeconds(1);
			seconds--;
		}
		EndPower(powerType);
	}

	private void EndPower(Power.SpecialPowerTypes powerType)
	{
		switch(powerType)
		{
			case Power.SpecialPowerTypes.Blast:
				blastPower.isActive = false;
				break;
			case Power.SpecialPowerTypes.Freeze:
				foreach(Enemy enemy in frozenEnemies)
				{
					enemy.PowerUnFreeze();
				}
				frozenEnemies.Clear();
				freezePower.isActive = false;
				break;
			case Power.SpecialPowerTypes.Shield:
				shieldPower.coveredHealth.Clear();
				shieldPower.isActive = false;
				break;
			case Power.SpecialPowerTypes.Money:
				moneyPower.isActive = false;
				break;
		}
		GameEvents.RaiseOnPowerDeactivate(powerType);
	}
	#endregion

	#region Event Handlers
	/// <summary>
	/// Alien fire does not wear a covered weapon down: its health goes back to the last Update's.
	/// </summary>
	private void OnHealthDamage(GameActor whichActor, Transform trans)
	{
		float lastHealth;
		if(shieldPower.isActive && whichActor.Equals(GameActor.Weapon))
		{
			Health health = trans.GetComponent<Health>();
			if(shieldPower.coveredHealth.TryGetValue(health, out lastHealth))
				health.SetHealth(lastHealth);
		}
	}

	/// <summary>
	/// The money power ends with the sale it priced.
	/// </summary>
	private void OnWeaponTransist(Transaction transactionStatus, float transactionAmount, Weapon weapon)
	{
		if(moneyPower.isActive && transactionStatus.Equals(Transaction.Sell))
		{
			EndPower(Power.SpecialPowerTypes.Money);
		}
	}
	#endregion
}
