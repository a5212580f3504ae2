// Replacement for the audio toolkit plug-in: ObjectPoolController, which puts away an object (here: stops and destroys it).
using UnityEngine;

public static class ObjectPoolController
{
	public static void Destroy(GameObject obj)
	{
		if (obj == null)
			return;
		AudioObject audio = obj.GetComponent<AudioObject>();
		if (audio != null)
			audio.Stop();
		else
			Object.Destroy(obj);
	}
}
