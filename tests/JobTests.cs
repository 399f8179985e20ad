using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test a job, through the levels that the example builds.</summary>
public class JobTests
{
	[Fact]
	public void MenuSavesTheChoiceAndStartsTheGame()
	{
		Start(0, null);
		Wait(0.1f);
		Input.Press("Right");
		Press("Select");
		Assert.Equal(1, PlayerPrefs.GetInt("controlMethod"));
		Assert.Equal(ControlMethod.Keyboard, Get<PlayerController>("Player").controlMethod);
		Engine.Load(0);
		Wait(1);
		Assert.Equal(ControlMethod.Keyboard, Get<Menu>("Menu").controlMethod);
		Assert.True(Find("Selector").transform.position.x > 1.9f);
	}

	[Fact]
	public void GazeLightsThePipsThenPresses()
	{
		Start(0);
		PointAt(Find("Keyboard"));
		Wait(0.25f);
		Assert.Equal(2, All("Pip").Length);
		Input.mousePosition = Vector3.zero;
		Wait(0.5f);
		Assert.Empty(All("Pip"));
		Assert.NotNull(Find("Menu"));
		PointAt(Find("Keyboard"));
		Assert.True(Until(() => Find("Player"), 0.4f));
		Assert.Equal(1, PlayerPrefs.GetInt("controlMethod"));
	}

	[Fact]
	public void MouseFlightFollowsThePointer()
	{
		Start(1);
		Transform craft = Find("Player").transform;
		Input.mousePosition = new Vector3(1280 * 0.75f, 720 * 0.9f, 0);
		Wait(0.1f);
		Assert.InRange(craft.eulerAngles.x, 300, 359.9f);
		Assert.InRange(craft.eulerAngles.y, 0.1f, 60);
		Assert.InRange(craft.eulerAngles.z, 290, 359.9f);
		Wait(1);
		Assert.Equal(0.6f, craft.position.x, 0.02f);
		Assert.Equal(0.9f, craft.position.y, 0.02f);

		Input.mousePosition = new Vector3(1270, 0, 0);
		Wait(0.1f);
		Assert.True(Rolled() > 30);

		// The craft flies to (0, 0.25), under this point on the screen.
		Input.mousePosition = new Vector3(640, 178, 0);
		Wait(1);
		Assert.Same(Get<PlayerController>("Player").cursorTexture, Cursor.texture);
		Input.mousePosition = new Vector3(640, 600, 0);
		Wait(0.5f);
		Assert.Null(Cursor.texture);
	}

	[Fact]
	public void KeyboardFlightMovesInsideTheBoundsAndRollsOnADoubleTap()
	{
		Start(1, ControlMethod.Keyboard);
		Transform craft = Find("Player").transform;
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", -1);
		Wait(0.05f);
		Assert.Equal(0.8f, craft.position.y, 0.01f);
		Wait(1);
		Assert.Equal(new Vector3(1.2f, 1, 0).ToString(), craft.position.ToString());
		Input.SetAxis("Vertical", 1);
		Wait(1);
		Assert.Equal(0, craft.position.y);

		Press("Left");
		Wait(0.3f);
		Press("Left");
		Wait(0.1f);
		Assert.True(Rolled() < 0.1f);
		Press("Left");
		Wait(0.1f);
		Assert.True(Rolled() > 30);
	}

	[Fact]
	public void LockedTargetsAreHitByLasersFromTheFiringAngles()
	{
		Start(1);
		Levels.Get<Enemy>(Prefab("Enemy")).fireChance = 0;
		var locker = Get<TargetLocker>("Player");
		GameObject target = Spawn("Enemy", 0, 2, 10);
		PointAt(target);
		Assert.True(Until(() => Find("LockOn"), 0.1f));
		float lockTime = Time.time;
		Input.mousePosition = new Vector3(640, 0, 0);
		Assert.Equal("missile-empty-icon", locker.bulletIcons[0].spriteName);
		Assert.Equal("missile-full-icon", locker.bulletIcons[1].spriteName);
		Wait(0.6f);
		Assert.Equal(85, Get<tk2dSlicedSprite>("LockOnSprite").dimensions.x);
		Assert.Equal(Quaternion.identity, Find("LockOnSprite").transform.rotation);

		Assert.True(Until(() => Find("HomingLaser"), 0.5f));
		Assert.InRange(Time.time - lockTime, 0.9f, 0.95f);
		Assert.Equal(locker.firingAngles[0].position.ToString(), Find("HomingLaser").transform.position.ToString());
		Assert.True(Until(() => Find("Spark"), 1));
		Assert.True((Find("Spark").transform.position - target.transform.position).sqrMagnitude < 0.5f);
		Assert.False(target.activeSelf);
		Assert.Equal("missile-empty-icon", locker.bulletIcons[0].spriteName);
		Assert.True(Until(() => locker.bulletIcons[0].spriteName == "missile-full-icon", 1));
	}

	[Fact]
	public void FormationsComeDownIntoTheirSlotsAndLeaveAtMoveTo()
	{
		Start(1, ControlMethod.Keyboard);
		Assert.True(Until(() => Find("Formation"), 12));
		var formation = Get<Formation>("Formation");
		Wait(4);
		GameObject[] ships = All("Enemy");
		Assert.Equal(5, ships.Length);
		for (int i = 0; i < 5; i++) Assert.True((ships[i].transform.position - formation.positions[i].position).sqrMagnitude < 0.1f);
		Assert.True(Until(() => !formation.gameObject.activeSelf, 8));
		Assert.True((formation.transform.position - formation.moveTo).sqrMagnitude < 0.1f);
		Assert.All(ships, ship => Assert.False(ship.activeSelf));
	}

	[Fact]
	public void ShipsFireAtTheCraftAndExplodeWhenTheirHealthRunsOut()
	{
		Start(1, ControlMethod.Keyboard);
		Enemy prefab = Levels.Get<Enemy>(Prefab("Enemy"));
		prefab.fireChance = 1;
		prefab.maxHealth = 2;
		GameObject ship = Spawn("Enemy", 0, 4, 10);
		Assert.True(Until(() => Find("Bullet"), 4.6f));
		Vector3 toCraft = Find("Player").transform.position - ship.transform.position;
		Assert.True(Vector3.Angle(Get<EnemyBullet>("Bullet").moveDir, toCraft) < 1);

		ship.SendMessage("Hit");
		Assert.True(ship.activeSelf);
		ship.SendMessage("Hit");
		Assert.False(ship.activeSelf);
		Assert.NotNull(Find("Explosion"));
		Wait(1.2f);
		Assert.Equal("00100", Score);
	}

	[Fact]
	public void AComboPaysItsSquareOnceItEnds()
	{
		Start(1);
		for (int i = 0; i < 3; i++)
		{
			Spawn("Enemy", i, 4, 10).SendMessage("Hit");
			Wait(0.8f);
		}
		Assert.Equal("00000", Score);
		Wait(0.4f);
		Assert.Equal("00900", Score);
		Spawn("Enemy", 0, 4, 10).SendMessage("Hit");
		Wait(1.2f);
		Assert.Equal("01000", Score);
	}

	[Fact]
	public void TheFirstTouchSmokesAndShakesTheSecondRemovesTheCraft()
	{
		Start(1);
		GameObject craft = Find("Player");
		var controller = Levels.Get<PlayerController>(craft);
		Transform camera = Camera.main.transform;
		Vector3 cameraStart = camera.position;
		Spawn("Bullet", 0, 0.5f, 3);
		Assert.True(Until(() => controller.hitSmoke.enableEmission, 1));
		Assert.Null(Find("Bullet"));
		Assert.NotNull(Find("Spark"));
		Wait(0.1f);
		Assert.NotEqual(cameraStart.ToString(), camera.position.ToString());
		Assert.True(Camera.main.audio.isPlaying);
		Wait(1);
		Assert.Equal(cameraStart, camera.position);

		GameObject ship = Spawn("Enemy", 0, 0.5f, 0);
		Wait(0.05f);
		Assert.False(ship.activeSelf);
		Assert.False(craft.activeSelf);
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.True(Get<GameController>("GameController").gameOver);
		Wait(2.5f);
		Assert.Equal("00000", Score);
		Assert.NotNull(Find("EndMenu"));
		Assert.False(File.Exists("scores.tsv"));
	}

	[Fact]
	public void AtDeathTheScoreGoesToTheTableAndTheEndMenuFollows()
	{
		Start(1);
		Spawn("Enemy", 0, 4, 10).SendMessage("Hit");
		Wait(1.2f);
		Spawn("Bullet", 0, 0.5f, 1);
		Wait(0.2f);
		Spawn("Bullet", 0, 0.5f, 1);
		Wait(0.2f);
		Assert.Equal("27949\tGuest\t100\t100\n", File.ReadAllText("scores.tsv"));
		Wait(1.7f);
		Assert.Null(Find("EndMenu"));
		Wait(0.2f);
		Assert.NotNull(Find("EndMenu"));
	}

	[Fact]
	public void EndMenuRestartsOrQuits()
	{
		Start(1);
		GameObject controller = Find("GameController");
		Levels.Get<GameController>(controller).endMenu.SetActive(true);
		Input.Press("Left");
		Press("Select");
		Assert.False(controller);
		Assert.NotNull(Find("Player"));

		Get<GameController>("GameController").endMenu.SetActive(true);
		Input.Press("Right");
		Press("Select");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheTrackLoopsAndBringsObstacles()
	{
		Start(1);
		Wait(0.05f);
		Transform road = Find("RoadPiece(Clone)").transform;
		Transform wall = Engine.Objects.First(o => o.name.StartsWith("WallBlock") && o.activeInHierarchy).transform;
		float start = road.position.z;
		Assert.Equal(start, wall.position.z);
		Wait(2);
		Assert.Equal(start - 30 + 20 * 9.599f, road.position.z, 0.01f);
		Assert.Equal(start - 30 + 30 * 5.42f, wall.position.z, 0.01f);

		Assert.True(Until(() => Find("Obstacle"), 37));
		GameObject obstacle = Find("Obstacle");
		Assert.InRange(obstacle.transform.position.z, 119, 120);
		Assert.True(Until(() => !obstacle.activeSelf, 11));
		Assert.InRange(obstacle.transform.position.z, -30.5f, -30);
	}

	[Fact]
	public void EffectsPlayAndPoolThemselvesTrailsFollowAndBillboardsStayUpright()
	{
		Start(1);
		GameObject explosion = Spawn("Explosion", 0, 0, 5);
		Assert.Equal(60, Levels.Get<ParticleSystem>(explosion).particleCount);
		Assert.True(explosion.GetComponent(typeof(AudioSource)) is AudioSource { isPlaying: true, pitch: >= 0.9f and <= 1.1f });
		Wait(2.95f);
		Assert.True(explosion.activeSelf);
		Wait(0.1f);
		Assert.False(explosion.activeSelf);

		Input.mousePosition = new Vector3(1100, 360, 0);
		Wait(0.2f);
		Vector3[] points = Get<LineRenderer>("WingTipRight").positions;
		Assert.Equal(Find("WingTipRight").transform.position.ToString(), points[0].ToString());
		Assert.True(points[99].z < points[0].z - 0.5f);
		Assert.True(Find("Player").transform.eulerAngles.y > 2);
		Assert.Equal(Vector3.zero.ToString(), Find("Reticle").transform.eulerAngles.ToString());
	}

	[Fact]
	public void TheTargetRangeAddsTargetsNearTheSpawner()
	{
		Start(2);
		Wait(5);
		GameObject[] targets = All("Target(Clone)");
		Assert.NotEmpty(targets);
		Vector3 spawner = Find("Spawner").transform.position;
		Assert.All(targets, t => Assert.True((t.transform.position - spawner).sqrMagnitude <= 100.01f));
		Assert.All(targets, t => Assert.Equal("Targets", t.tag));
	}

	[Fact]
	public void ThePoolReusesWhatWasCachedUnderAName()
	{
		Start(1);
		GameObject bullet = Spawn("Bullet", 0, 5, 5);
		Assert.Equal("Bullet", bullet.name);
		CacheManager.Cache(bullet);
		Assert.False(bullet.activeSelf);
		Assert.Same(bullet, Spawn("Bullet", 1, 5, 5));
		Assert.True(bullet.activeSelf);
		Assert.Equal(new Vector3(1, 5, 5).ToString(), bullet.transform.position.ToString());
		Assert.NotSame(Spawn("Bullet", 2, 5, 5), bullet);

		CacheManager.Cache(bullet);
		Engine.Load(1);
		Assert.NotSame(bullet, Spawn("Bullet", 2, 5, 5));
	}
}
