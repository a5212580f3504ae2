using UnityEngine;
using System.Collections;

public class TwisterMover : MonoBehaviour
{
	public CurvySpline path;
	public float speed;
	
	private bool forward = true;
	private Transform thisTransform;
	
	private bool isRunning;
	
	private float mTF;
	private int dir;
	
	private float distanceFromTarget;
	
	private void Start()
	{
		
	}
	
	
	private void Update()
	{
		// Movement only runs once Init has placed the twister and set its path position.
		if(isRunning)
			MoveAlongPath();
	}
	
	private void OnTriggerEnter2D(Collider2D other)
	{
		// Any collider on either enemy layer takes damage equal to its current health.
		if(other.gameObject.layer.Equals(LayerMask.NameToLayer("Enemy")) ||
			other.gameObject.layer.Equals(LayerMask.NameToLayer("FlyingEnemy")))
		{
			Health h = other.GetComponent<Health>();
			h.OnDamage(h.health);
		}
	}
	
	public void StartTwister()
	{
		// Cached before the coroutine because MoveAlongPath writes through thisTransform.
		thisTransform = transform;
		StartCoroutine(Init());
	}
	
	private void MoveAlongPath()
	{
		// With dir -1, mTF runs from 1 toward 0, clamped so it stops at 0.
		thisTransform.position = path.MoveByFast(ref mTF, ref dir, speed*Time.deltaTime, CurvyClamping.Clamp);
		 
		// Reaching the spline's start removes this twister and lowers PowerManager's count.
		if(mTF == 0f)
		{
			Singleton<PowerManager>.Instance.totalTwisters -= 1;
			Destroy(gameObject);
		}
	}
	
	private void InitPosAndRot()
	{
		if(!path)
			return;
			
		if(path.Interpolate(1f) != thisTransform.position)
			thisTransform.position = path.Interpolate(1f);
	}
	
	private IEnumerator Init()
	{
		if(path)
		{
			// Waits frame by frame until the spline is ready.
			while(!path.IsInitialized)
				yield return null;
			
			InitPosAndRot();
		}
		// Starts at the spline's end, heading backward.
		mTF = 1f;
		dir = -1;
		isRunning = true;
	}
	
}
