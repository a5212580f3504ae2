using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the waves of a level, numbered from 1. A wave start (the wave toggle, the end of the
/// freeze power, the tutorials) launches the next wave if none is running; a pause holds the
/// spawning. Each enemy group spawns its aliens from the Enemies pool on its Way, and the wave is
/// beaten once all are spawned and none is alive; after the last one the level is won.
/// </summary>
public class WaveManager : MonoBehaviour {

	public List<WaveOptions> waves = new List<WaveOptions>();

	private int currentWave;
	private bool isWaveRunning;
	private bool isWaveStarted;
	private bool isLevelOver;
	private int spawningGroups;
	private int spriteOrder;

	#region MonoBehaviour Methods

	void OnEnable () {
		GameEvents.onWaveStateChange += OnWaveStateChange;
		GameEvents.onGameOver += OnGameOver;
	}

	void OnDisable () {
		GameEvents.onWaveStateChange -= OnWaveStateChange;
		GameEvents.onGameOver -= OnGameOver;
	}

	void Start () {
		Singleton<GameManager>.Instance.waveCount = waves.Count;
	}

	#endregion

	#region Private Methods

	private void LaunchNextWave () {
		if (isLevelOver || currentWave >= waves.Count)
			return;

		currentWave++;
		isWaveRunning = true;
		Singleton<GameManager>.Instance.wave = currentWave;
		GameEvents.RaiseOnNewWaveLaunch (currentWave);
		StartCoroutine (RunWave (currentWave));
	}

	private void SpawnEnemy (GameObject enemyPrefab, Way way) {
		CurvySpline spline = PickPath (way.randomPaths);
		Transform alien = PathologicalGames.PoolManager.Pools[Constants.ENEMIES_POOL].Spawn (enemyPrefab.transform, spline.Interpolate (0f), Quaternion.identity);
		Enemy enemy = alien.GetComponent<Enemy> ();
		enemy.path = spline;
		enemy.SetSpeed (GetSpeed (enemy.alienName));
		enemy.SetSpriteOrder (spriteOrder++);
		enemy.StartEnemy ();
		Singleton<GameManager>.Instance.AddSpawnedEnemy (alien);
		Singleton<GameManager>.Instance.enemiesAlive++;
	}

	/// <summary>
	/// Picks a spline with a chance of its frequency over the sum. All frequencies 0 gives the first.
	/// </summary>
	private CurvySpline PickPath (RandomPaths randomPaths) {
		int total = 0;
		foreach (int frequency in randomPaths.frequency) {
			total += frequency;
		}
		int pick = Random.Range (0, total);
		for (int i = 0; i < randomPaths.path.Count; i++) {
			pick -= randomPaths.frequency[i];
			if (pick < 0)
				return randomPaths.path[i];
		}
		return randomPaths.path[0];
	}

	private float GetSpeed (AlienName alienName) {
		switch (alienName) {
			case AlienName.Alien1: return Constants.ALIEN1_SPEED;
			case AlienName.Alien2: return Constants.ALIEN2_SPEED;
			case AlienName.Alien3: return Constants.ALIEN3_SPEED;
			case AlienName.Alien4: return Constants.ALIEN4_SPEED;
			case AlienName.Alien5: return Constants.ALIEN5_SPEED;
			case AlienName.Alien6: return Constants.ALIEN6_SPEED;
			case AlienName.Alien7: return Constants.ALIEN7_SPEED;
			case AlienName.Alien8: return Constants.ALIEN8_SPEED;
			case AlienName.Alien9: return Constants.ALIEN9_SPEED;
			case AlienName.Alien10: return Constants.ALIEN10_SPEED;
			case AlienName.Alien11: return Constants.ALIEN11_SPEED;
			case AlienName.Alien12: return Constants.ALIEN12_SPEED;
			case AlienName.Alien13: return Constants.ALIEN13_SPEED;
			case AlienName.Alien14: return Constants.ALIEN14_SPEED;
			case AlienName.Alien15:
			default: return Constants.ALIEN15_SPEED;
		}
	}

	#endregion

	#region Coroutines

	IEnumerator RunWave (int waveNo) {
		WaveOptions wave = waves[waveNo - 1];
		spawningGroups = wave.enemyPrefab.Count;
		for (int group = 0; group < wave.enemyPrefab.Count; group++) {
			StartCoroutine (SpawnGroup (wave, group));
		}
		// GameManager counts enemiesAlive down on kills and arrivals.
		while (spawningGroups > 0 || Singleton<GameManager>.Instance.enemiesAlive > 0) {
			yield return null;
		}

		isWaveRunning = false;
		// Listeners may pause or start waves here (the tutorials press the wave toggle).
		GameEvents.RaiseOnWaveDefeted (waveNo);
		if (waveNo == waves.Count) {
			isLevelOver = true;
			// The setter raises the win unless the player was defeated.
			Singleton<GameManager>.Instance.gameOver = true;
		} else if (isWaveStarted && !isWaveRunning) {
			LaunchNextWave ();
		}
	}

	/// <summary>
	/// The start delay and the delays between spawns only run while the wave is started.
	/// </summary>
	IEnumerator SpawnGroup (WaveOptions wave, int group) {
		float delay = wave.startDelay[group];
		for (int i = 0; i < wave.enemyCount[group]; i++) {
			while (delay > 0f || !isWaveStarted) {
				if (isWaveStarted)
					delay -= Time.deltaTime;
				yield return null;
			}
			SpawnEnemy (wave.enemyPrefab[group], wave.path[group]);
			delay = Random.Range (wave.delayBetweenMin[group], wave.delayBetweenMax[group]);
		}
		spawningGroups--;
	}

	#endregion

	#region Event Handlers

	void OnWaveStateChange (bool isWaveStart) {
		isWaveStarted = isWaveStart;
		Singleton<GameManager>.Instance.isCurrentWaveIsPaused = !isWaveStart;
		if (isWaveStart && !isWaveRunning) {
			LaunchNextWave ();
		}
	}

	void OnGameOver (bool isWin) {
		isLevelOver = true;
		StopAllCoroutines ();
	}

	#endregion
}
