// The host's part: each level built from code as its scene would hold it.
using System;
using UnityEngine;

/// <summary>
/// Each builder runs inside Engine.Load while Engine.loading is set, so SetActive and AddComponent
/// send nothing while it runs. Once it returns, Load activates the behaviours whose objects are
/// active in the hierarchy. An object deactivated here gets no Awake or OnEnable, and is left out
/// of triggers, pointer picking and tag lookups.
/// </summary>
public static class Levels
{
	/// <summary>Registers the builders with the engine, so that Application.LoadLevel(n) builds level n.</summary>
	public static void Register()
	{
		// The keys are the numbers given to Engine.Load and Application.LoadLevel; a number with
		// no builder makes the dictionary lookup in Load throw.
		Engine.levels[0] = Menu;
		Engine.levels[1] = Game;
		Engine.levels[2] = TargetRange;
	}

	/// <summary>An object at a world position, under a parent, with its components.</summary>
	public static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
	{
		// The constructor adds the object to Engine.objects and attaches its Transform, so the
		// object belongs to the running level at once.
		var gameObject = new GameObject(name);
		// The position is set before the parent because the parent setter keeps the world pose.
		// For example, (1,0,0) under an unrotated parent at (0,2,0) ends as local (1,-2,0), still
		// at world (1,0,0).
		gameObject.transform.position = position;
		gameObject.transform.parent = parent;
		foreach (Type type in components) gameObject.AddComponent(type);
		return gameObject;
	}

	/// <summary>
	/// Gives the first component assignable to T, or null when there is none.
	/// </summary>
	public static T Get<T>(GameObject gameObject) where T : Component => (T)gameObject.GetComponent(typeof(T));

	/// <summary>Level 0: the camera and the menu, whose two buttons are pressed by a gaze.</summary>
	public static void Menu()
	{
		// Camera.main looks up the first active object with this tag, and the engine casts its
		// pointer ray from that camera.
		Make("Main Camera", null, new Vector3(0, 0, -6), typeof(Camera)).tag = "MainCamera";
		GameObject menu = Make("Menu", null, Vector3.zero, typeof(Menu));
		// The result is ordered selector, first button, second button.
		Transform[] buttons = Buttons(menu, "Mouse", "SelectMouse", "Keyboard", "SelectKeyboard");
		Get<Menu>(menu).selector = buttons[0];
		Get<Menu>(menu).button1 = buttons[1];
		Get<Menu>(menu).button2 = buttons[2];
	}

	/// <summary>The selector and two buttons, 2 units either side of the menu, each a LookButton with three pips.</summary>
	static Transform[] Buttons(GameObject menu, string first, string firstHover, string second, string secondHover)
	{
		Vector3 centre = menu.transform.position;
		// The selector has only its Transform, 1.5 units below the centre. Slots 1 and 2 are
		// filled by the loop.
		var transforms = new Transform[] { Make("Selector", menu.transform, centre + new Vector3(0, -1.5f, 0)).transform, null, null };
		for (int i = 1; i <= 2; i++)
		{
			// For i = 1 the button goes 2 units left and takes the first names; for i = 2 it goes
			// 2 units right. A menu at the origin puts them at (-2,0,0) and (2,0,0).
			GameObject button = Make(i == 1 ? first : second, menu.transform, centre + new Vector3(i == 1 ? -2 : 2, 0, 0), typeof(LookButton), typeof(SphereCollider));
			// The pointer ray picks this sphere when it passes within 1 unit of the button's
			// position.
			Get<SphereCollider>(button).radius = 1;
			var look = Get<LookButton>(button);
			look.target = menu;
			look.hoverMessage = i == 1 ? firstHover : secondHover;
			// Both buttons carry the same press message; only the hover message tells them apart.
			look.pressMessage = "LoadGame";
			look.pips = new GameObject[3];
			for (int j = 0; j < 3; j++)
			{
				// The pips sit 1.2 above the button at x offsets -0.5, 0 and 0.5. A button at
				// (-2,0,0) gets pips at (-2.5,1.2,0), (-2,1.2,0) and (-1.5,1.2,0).
				look.pips[j] = Make("Pip", button.transform, button.transform.position + new Vector3(j * 0.5f - 0.5f, 1.2f, 0));
				look.pips[j].SetActive(false);
			}
			transforms[i] = button.transform;
		}
		return transforms;
	}

	/// <summary>The camera behind and above the craft, the craft with its lock-on and lasers, and the HUD icons.</summary>
	static GameObject Craft()
	{
		Make("Main Camera", null, new Vector3(0, 2, -6), typeof(Camera), typeof(CameraShake), typeof(AudioSource)).tag = "MainCamera";
		GameObject explosion = Effect("Explosion"), spark = Effect("Spark");
		GameObject laser = Make("HomingLaser", null, Vector3.zero, typeof(HomingLaser), typeof(TrailRenderer), typeof(AudioSource));
		laser.SetActive(false);
		Get<HomingLaser>(laser).accel = 200;
		Get<HomingLaser>(laser).trail = Get<TrailRenderer>(laser);
		Get<HomingLaser>(laser).laserHit = spark;
		GameObject lockOn = Make("LockOn", null, Vector3.zero, typeof(LockOn));
		lockOn.SetActive(false);
		Get<LockOn>(lockOn).sprite = Get<tk2dSlicedSprite>(Make("LockOnSprite", lockOn.transform, Vector3.zero, typeof(tk2dSlicedSprite)));

		// This is the only Rigidbody these builders make. Engine.Triggers skips any pair with no
		// Rigidbody, so only overlaps with the player's sphere, radius 0.5, send OnTriggerEnter.
		GameObject player = Make("Player", null, new Vector3(0, 0.5f, 0), typeof(PlayerController), typeof(TargetLocker), typeof(AudioSource), typeof(SphereCollider), typeof(Rigidbody));
		player.tag = "Player";
		var controller = Get<PlayerController>(player);
		controller.model = Make("Model", player.transform, player.transform.position).transform;
		controller.hitSmoke = Get<ParticleSystem>(Make("HitSmoke", player.transform, player.transform.position, typeof(ParticleSystem)));
		controller.playerDeath = explosion;
		controller.cursorTexture = new Texture2D { name = "cursor" };
		// With the player at (0,0.5,0), the reticle sits at (0,0.5,5).
		controller.keyboardReticals = Make("Reticle", player.transform, player.transform.position + new Vector3(0, 0, 5), typeof(Billboard));
		var locker = Get<TargetLocker>(player);
		locker.lockOnPrefab = lockOn;
		locker.homingLaser = laser;
		locker.lockOnSound = Get<AudioSource>(player);
		// Both arrays hold 10 entries and are filled index by index in the loop below.
		locker.firingAngles = new Transform[10];
		locker.bulletIcons = new tk2dSprite[10];
		for (int i = 0; i < 10; i++)
		{
			locker.firingAngles[i] = Make("FiringAngle", player.transform, player.transform.position).transform;
			// The yaw i*10-45 runs from -45 at i = 0 to 45 at i = 9, and every angle is pitched
			// -30 about x.
			locker.firingAngles[i].rotation = Quaternion.Euler(-30, i * 10 - 45, 0);
			// The icons have no parent and form a row at y 5, z 6, with x running from -7 to -3.4
			// in steps of 0.4.
			locker.bulletIcons[i] = Get<tk2dSprite>(Make("Icon", null, new Vector3(i * 0.4f - 7, 5, 6), typeof(tk2dSprite)));
			locker.bulletIcons[i].spriteName = "missile-full-icon";
		}
		Make("WingTipLeft", player.transform, player.transform.position + new Vector3(-0.6f, 0, 0), typeof(VapourTrail), typeof(LineRenderer));
		Make("WingTipRight", player.transform, player.transform.position + new Vector3(0.6f, 0, 0), typeof(VapourTrail), typeof(LineRenderer));
		return player;
	}

	/// <summary>A prefab of particles with a sound that pools itself once played.</summary>
	static GameObject Effect(string name)
	{
		GameObject effect = Make(name, null, Vector3.zero, typeof(ParticleEffect), typeof(ParticleSystem), typeof(AudioSource));
		effect.SetActive(false);
		Get<ParticleSystem>(effect).duration = 1;
		return effect;
	}

	/// <summary>Level 1: the craft, the waves of ships, the score, the end menu and the track.</summary>
	public static void Game()
	{
		// Game reads the explosion and the spark back through the player's components, so the
		// player, lasers, enemies and bullets all share the two effects that Craft made.
		GameObject player = Craft();
		GameObject explosion = Get<PlayerController>(player).playerDeath;
		GameObject spark = Get<HomingLaser>(Get<TargetLocker>(player).homingLaser).laserHit;

		GameObject bullet = Make("Bullet", null, Vector3.zero, typeof(EnemyBullet), typeof(SphereCollider));
		bullet.SetActive(false);
		Get<EnemyBullet>(bullet).hitPrefab = spark;
		Get<SphereCollider>(bullet).radius = 0.2f;
		GameObject enemy = Make("Enemy", null, Vector3.zero, typeof(Enemy), typeof(SphereCollider));
		enemy.SetActive(false);
		// FindGameObjectsWithTag skips inactive objects, so this inactive original is never found
		// by tag.
		enemy.tag = "Targets";
		Get<Enemy>(enemy).death = explosion;
		Get<Enemy>(enemy).bullet = bullet;
		Get<Enemy>(enemy).fireChance = 0.1f;
		GameObject formation = Make("Formation", null, Vector3.zero, typeof(Formation));
		formation.SetActive(false);
		var slots = Get<Formation>(formation);
		slots.speed = 3;
		slots.moveTo = new Vector3(0, 4, -10);
		slots.positions = new Transform[5];
		slots.prefabs = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// x = i*4-8 gives -8, -4, 0, 4, 8, and y = 2-|i-2| gives 0, 1, 2, 1, 0, a shape
			// peaking at the middle slot.
			slots.positions[i] = Make("Slot", formation.transform, new Vector3(i * 4 - 8, 2 - Math.Abs(i - 2), 0)).transform;
			slots.prefabs[i] = enemy;
		}

		GameObject score = Make("Score", null, new Vector3(6, 5, 6), typeof(tk2dTextMesh));
		Get<tk2dTextMesh>(score).text = "00000";
		GameObject endMenu = Make("EndMenu", null, new Vector3(0, 2, 0), typeof(EndMenu));
		// With the end menu at (0,2,0), its buttons sit at (-2,2,0) and (2,2,0) and its selector
		// at (0,0.5,0).
		Transform[] buttons = Buttons(endMenu, "Restart", "SelectRestart", "Quit", "SelectQuit");
		Get<EndMenu>(endMenu).selector = buttons[0];
		Get<EndMenu>(endMenu).button1 = buttons[1];
		Get<EndMenu>(endMenu).button2 = buttons[2];
		// Deactivating the parent makes every button and pip inactive in the hierarchy, so Load's
		// activation pass skips their behaviours.
		endMenu.SetActive(false);
		GameObject controller = Make("GameController", null, Vector3.zero, typeof(GameController), typeof(Leaderboard));
		controller.tag = "GameController";
		Get<GameController>(controller).enemies = new[] { formation };
		Get<GameController>(controller).scoreText = Get<tk2dTextMesh>(score);
		Get<GameController>(controller).endMenu = endMenu;

		var track = Get<TrackSpawn>(Make("Track", null, Vector3.zero, typeof(TrackSpawn)));
		track.roadPiecePrefab = Make("RoadPiece", null, Vector3.zero);
		track.wallBlockPrefabs = new[] { Make("WallBlock", null, Vector3.zero), Make("WallBlockBroken", null, Vector3.zero) };
		track.obstaclePrefabs = new[] { Make("Obstacle", null, Vector3.zero, typeof(SphereCollider)) };
		// The obstacle's sphere has no Rigidbody, so it triggers only against the player.
		Get<SphereCollider>(track.obstaclePrefabs[0]).radius = 1;
		track.roadPiecePrefab.SetActive(false);
		foreach (GameObject prefab in track.wallBlockPrefabs) prefab.SetActive(false);
		track.obstaclePrefabs[0].SetActive(false);
	}

	/// <summary>Level 2: the craft and a spawner ahead of it that adds plain targets to lock on to.</summary>
	public static void TargetRange()
	{
		Craft();
		GameObject target = Make("Target", null, Vector3.zero, typeof(SphereCollider));
		target.SetActive(false);
		target.tag = "Targets";
		Get<Spawner>(Make("Spawner", null, new Vector3(0, 1, 13), typeof(Spawner))).targets = target;
	}
}
