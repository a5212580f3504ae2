/*
 * Serializable data for one enemy wave: enemy prefabs, counts, start delays, minimum and maximum
 * delays between spawns, and paths, each held as its own list for editing in the Unity inspector.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
/// <summary>
/// Wave options.
/// </summary>
public class WaveOptions {

	#region public varialbes

	public List<GameObject> enemyPrefab = new List<GameObject>(); 	//Enemy Prefab
	public List<int> enemyCount = new List<int>();					
	public List<float> startDelay = new List<float>();
	public List<float> delayBetweenMin = new List<float>();
	public List<float> delayBetweenMax = new List<float>();
	public List<Way> path = new List<Way>();                       //Enemy Paths in way

	#endregion
}
