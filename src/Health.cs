/*
 * Tracks an actor's health, clamped between 0 and a maximum, and mirrors it on an optional child
 * progress bar. Start takes the inspector value as the maximum. SetInitilaHealth replaces health
 * and maximum together. Damage and zero health are broadcast through GameEvents.
 */
using UnityEngine;
public class Health : MonoBehaviour {
	public GameActor thisGameActor;
	[Range(0f, 1000f)]
	public float health = 100f;
	private float maxHealth;
	private tk2dUIProgressBar healthBar;
	private float _normalizedHealthFactor;
	
	#region MonoBehaviour Methods
	// Use this for initialization
	void Awake () {
		Transform healthBarTransform = transform.FindChild("HealthBar");
		if (healthBarTransform != null) {
			healthBar = healthBarTransform.GetComponent<tk2dUIProgressBar>();
		}
	}
	
	void Start () {
		maxHealth = health;
		ResetHealth ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Singleton<GameManager>.Instance.pause) {
			return;
		}
	}
	
	#endregion
	
	#region Public Methods
	
	public float normalizedHealthFactor {
		get {
    		// Gives 1 at full health and 0 at none, which is the range the progress bar takes.
    		return (health/maxHealth);
  		}
	}
	
	public void OnDamage (float damagePower) {
		SetHealth (health - damagePower);
		GameEvents.RaiseOnHealthDamage (thisGameActor, transform);
	}

	public void SetInitilaHealth (float health) {
		this.health = health;
		maxHealth = health;
		if (healthBar != null) {
			healthBar.Value = normalizedHealthFactor;
			healthBar.gameObject.SetActive(true);
		}
	}
	
	public void SetHealth (float health) {
		// Clamping keeps health within 0..maxHealth. Example: maximum 50, health 10 and damage 15
		// give 0, which raises the zero-health event. Every call that leaves health at 0 raises
		// the event again.
		this.health = Mathf.Clamp (health, 0f, maxHealth);
		if (healthBar != null) {
			healthBar.Value = normalizedHealthFactor;
		}
		if (this.health == 0f) {
			GameEvents.RaiseOnHealthZero (thisGameActor, transform.GetInstanceID());
			if (healthBar != null) {
				healthBar.gameObject.SetActive (false);
			}
		}
	}
	
	public void ResetHealth () {
		health = maxHealth;
		if (healthBar != null) {
			healthBar.Value = 1f;
		}
	}
	#endregion
}
