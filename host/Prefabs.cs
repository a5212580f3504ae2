// The host's prefabs: the six weapons, four aliens, bullets, the money reward label, the blast effect, the twister
// and the TouchScript object. They stay out of the world (GameObject.MakePrefab) and are cloned by Instantiate.
using UnityEngine;

/// <summary>
/// Holds the templates that Build fills. Every field stays null until Build has run, so it must
/// come before Scenes.Managers and the wave lists read them; Scenes.Register calls both in that
/// order inside one Engine.Build callback.
/// </summary>
static class Prefabs
{
	public static GameObject laser, freezer, missile, tank, wave, flame, blast, twister, touchScript;
	public static GameObject alien1, alien2, alien3, alien7;
	public static Transform reward;

	/// <summary>
	/// Looked up on each read, so it is only right once the layer exists. With "Weapon" added as
	/// layer 10 in GameHost.Start, this is 1 &lt;&lt; 10 = 1024.
	/// </summary>
	public static int WeaponMask { get { return 1 << LayerMask.NameToLayer("Weapon"); } }
	/// <summary>
	/// Enemy 8 and FlyingEnemy 9 give 256 | 512 = 768, so anything scanning with this mask sees
	/// walking and flying aliens alike.
	/// </summary>
	public static int AlienMask { get { return 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("FlyingEnemy"); } }

	public static void Build()
	{
		// Bullets come first because the weapons and aliens below keep references to them. Laser
		// and wave share one bullet template, missile and tank another, and all four aliens share
		// the third.
		GameObject laserBullet = Bullet("LaserBullet"), missileBullet = Bullet("Missile"), alienBullet = Bullet("AlienBullet");
		// Upgrade steps: life, shooting range, seconds between shots, damage, freezer slow-down.
		laser = NewWeapon<LaserWeapon>("LaserWeapon", WeaponType.LaserWeapon, Weapon.EnemySorting.NearestToTarget, false,
			Up(100, 3, 0.5f, 5), Up(120, 3.3f, 0.45f, 7), Up(150, 3.6f, 0.4f, 9));
		laser.GetComponent<LaserWeapon>().bulletPrefab = laserBullet;
		// Uses the same LaserWeapon class as the laser. It differs only in type, its stats and
		// sorting All instead of NearestToTarget.
		wave = NewWeapon<LaserWeapon>("WaveWeapon", WeaponType.WaveWeapon, Weapon.EnemySorting.All, false,
			Up(200, 3, 1, 8), Up(230, 3.3f, 0.9f, 11), Up(260, 3.6f, 0.8f, 14));
		wave.GetComponent<LaserWeapon>().bulletPrefab = laserBullet;
		missile = NewWeapon<MissileGunWeapon>("MissileGunWeapon", WeaponType.MissileGunWeapon, Weapon.EnemySorting.NearestToTarget, false,
			Up(150, 4, 1, 15), Up(180, 4.3f, 0.9f, 20), Up(210, 4.6f, 0.8f, 25));
		missile.GetComponent<MissileGunWeapon>().bulletPrefab = missileBullet;
		// The tank reuses MissileGunWeapon and the missile bullet, with more life, damage and time
		// between shots.
		tank = NewWeapon<MissileGunWeapon>("TankWeapon", WeaponType.TankWeapon, Weapon.EnemySorting.NearestToTarget, false,
			Up(300, 4, 1.5f, 40), Up(350, 4.3f, 1.4f, 50), Up(400, 4.6f, 1.3f, 60));
		tank.GetComponent<MissileGunWeapon>().bulletPrefab = missileBullet;
		// Flame and freezer are the two weapons built with inOutNotification true.
		flame = NewWeapon<FlameWeapon>("FlameWeapon", WeaponType.FlameWeapon, Weapon.EnemySorting.All, true,
			Up(120, 2.5f, 0.3f, 3), Up(140, 2.8f, 0.3f, 4), Up(160, 3.1f, 0.3f, 5));
		flame.GetComponent<FlameWeapon>().flameParticle = Particle("Flame", flame);
		// Damage is 0 at every step. The fifth value, the slow-down, rises 0.4, 0.5, 0.6.
		freezer = NewWeapon<FreezerWeapon>("FreezerWeapon", WeaponType.FreezerWeapon, Weapon.EnemySorting.All, true,
			Up(100, 2.5f, 1, 0, 0.4f), Up(120, 2.8f, 1, 0, 0.5f), Up(140, 3.1f, 1, 0, 0.6f));
		FreezerWeapon freeze = freezer.GetComponent<FreezerWeapon>();
		freeze.freezerAnimator = Make.Go("FreezeAnimation", freezer).AddComponent<Animator>();
		freeze.freezerParticle = Particle("Ice", freezer);
		freeze.freezerWaveParticle = Particle("IceWave", freezer);

		// The two flags are flying, then shooting. Only Alien7 flies, on layer FlyingEnemy, and
		// only Alien3 shoots.
		alien1 = Alien("Alien1", AlienName.Alien1, false, false, alienBullet);
		alien2 = Alien("Alien2", AlienName.Alien2, false, false, alienBullet);
		alien3 = Alien("Alien3", AlienName.Alien3, false, true, alienBullet);
		alien7 = Alien("Alien7", AlienName.Alien7, true, false, alienBullet);

		// The reward template is kept as the Transform of a text mesh object, which is the type
		// UIManager.alienRewardPrefab takes in Scenes.
		reward = Prefab("MoneyReward").AddComponent<tk2dTextMesh>().transform;
		blast = Prefab("Blast");
		blast.AddComponent<ParticleSystem>();
		Particle("Smoke", blast);
		Particle("Sparks", blast);
		// The twister gets a trigger collider, so it detects overlaps without pushing aliens, and
		// a TwisterMover with speed 8.
		twister = Prefab("Twister");
		twister.AddComponent<SpriteRenderer>();
		twister.AddComponent<CircleCollider2D>().isTrigger = true;
		twister.AddComponent<TwisterMover>().speed = 8;
		touchScript = Prefab("TouchScript");
	}

	/// <summary>
	/// Every top-level template goes through here. Children added with Make.Go hang under a
	/// template instead.
	/// </summary>
	static GameObject Prefab(string name)
	{
		return new GameObject(name).MakePrefab();
	}

	/// <summary>
	/// slowDown defaults to 0, so only the freezer's upgrade steps carry a non-zero speedEffector.
	/// </summary>
	static Upgrade Up(float life, float range, float threshold, float damage, float slowDown = 0)
	{
		return new Upgrade { life = life, shootingRange = range, shootingThreshold = threshold, damagePower = damage, speedEffector = slowDown };
	}

	/// <summary>
	/// Adds a child object of the given name under parent and returns the ParticleSystem placed on
	/// it.
	/// </summary>
	static ParticleSystem Particle(string name, GameObject parent)
	{
		return Make.Go(name, parent).AddComponent<ParticleSystem>();
	}

	static GameObject Bullet(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Bullet>();
		return go;
	}

	/// <summary>
	/// A weapon: its class, Health, UpgradeManager, Dragger, WeaponTouch with its touch item and 3D collider, the
	/// 2D collider that aliens aim at (layer Weapon), the range sprite and the turning "InnerTransform".
	/// </summary>
	static GameObject NewWeapon<T>(string name, WeaponType type, Weapon.EnemySorting sorting, bool inOutNotification, params Upgrade[] upgrades) where T : Weapon
	{
		GameObject go = Prefab(name);
		// Weapons go on layer Weapon so that aliens scanning with WeaponMask find them.
		go.layer = LayerMask.NameToLayer("Weapon");
		go.AddComponent<SpriteRenderer>();
		// The 3D BoxCollider goes with the tk2dUIItem for touches. The CircleCollider2D is the one
		// aliens aim at.
		go.AddComponent<BoxCollider>();
		go.AddComponent<CircleCollider2D>();
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		go.AddComponent<UpgradeManager>().upgrades = upgrades;
		go.AddComponent<Dragger>().offsetChangeCurve = new Curve();
		go.AddComponent<WeaponTouch>().touchItemReference = item;
		// Health is read from the object only after the weapon class is added.
		T weapon = go.AddComponent<T>();
		weapon.GetComponent<Health>().thisGameActor = GameActor.Weapon;
		weapon.weaponType = type;
		weapon.innerTransform = Make.Go("InnerTransform", go).transform;
		weapon.innerTransform.gameObject.AddComponent<SpriteRenderer>();
		weapon.rangeSprite = Make.Go("Range", go).AddComponent<SpriteRenderer>();
		// Weapons scan both alien layers.
		weapon.scanLayer = AlienMask;
		weapon.rotationThreshold = 10;
		weapon.enemySorting = sorting;
		weapon.sendInOutNotification = inOutNotification;
		return go;
	}

	/// <summary>
	/// An alien with its health bar (HealthBar/Background/Forground), the animated body whose Blast clip ends with
	/// OnAnimationOver, and its fire and smoke particles. Shooters fire at weapons within 1.5 units.
	/// </summary>
	static GameObject Alien(string name, AlienName kind, bool flying, bool shooting, GameObject bullet)
	{
		GameObject go = Prefab(name);
		// The layer chosen here decides which bit of AlienMask the alien answers to.
		go.layer = LayerMask.NameToLayer(flying ? "FlyingEnemy" : "Enemy");
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		go.AddComponent<CircleCollider2D>().radius = 0.4f;
		// The health bar sits 0.6 units above the alien's centre.
		GameObject bar = Make.Go("HealthBar", go, 0, 0.6f);
		bar.AddComponent<tk2dUIProgressBar>();
		GameObject background = Make.Go("Background", bar);
		background.AddComponent<tk2dSprite>();
		// "Forground" is spelled as it stands; the child is found by this name.
		Make.Go("Forground", background).AddComponent<tk2dClippedSprite>();
		GameObject body = Make.Go("Body", go);
		Animator animator = body.AddComponent<Animator>();
		// The 0.5-second Blast clip fires OnAnimationOver at its last moment. The handler sits on
		// the same Body object.
		animator.AddClip("Blast", new AnimationClip(0.5f, new AnimationEvent { time = 0.5f, functionName = "OnAnimationOver" }));
		body.AddComponent<EnemyAnimationEventHandler>();
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.GetComponent<Health>().thisGameActor = GameActor.Alien;
		enemy.alienName = kind;
		enemy.isShooting = shooting;
		enemy.scanLayer = WeaponMask;
		enemy.bulletPrefab = bullet;
		enemy.spriteRenderer = sprite;
		enemy.alienAnimator = animator;
		// Every alien gets the same fire rate of 1 and damage 5. isShooting decides which of them
		// fire at all.
		enemy.fireRate = 1;
		enemy.damagePower = 5;
		enemy.fireParticle = Particle("Fire", go);
		enemy.smokeParticle = Particle("Smoke", go);
		return go;
	}
}
