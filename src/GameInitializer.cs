/*
 * Spawns the persistent managers prefab unless an object with the managers tag already exists.
 */
using UnityEngine;
public class GameInitializer : MonoBehaviour {

	public GameObject managers;

	// Use this for initialization
	void Awake () 
	{
		if(!GameObject.FindGameObjectWithTag(Constants.MANAGERS))
			DontDestroyOnLoad(Instantiate(managers));
	}
}
