/*
 * Plays the game through the same typed commands that Main reads, via Program.Command, and then
 * checks objects, saved preferences and script fields. Each test begins on a fresh title scene,
 * and the Level helper moves on to Level1. Game time passes only through wait, at 0.02 s a frame,
 * so each wait gives the scripts the frames that a move or click needs before the check. Because
 * engine state, preferences and the advert counter are static, the tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, each through the scenes and the typed commands as the program runs them.
/// </summary>
public class JobTests {
	/// <summary>
	/// Clears saved preferences and axes, then loads a fresh title; DeleteAll also empties the
	/// saved file, so no test sees another test's money or graphics level.
	/// </summary>
	public JobTests() {
		PlayerPrefs.DeleteAll();
		CrossPlatformInputManager.axes.Clear();
		Program.Start();
	}

	static void Run(params string[] commands) {
		foreach (var command in commands)
			Program.Command(command);
	}

	/// <summary>
	/// Two frames: the first ends with Level1 loaded, and the second runs Awake and Start on its
	/// scripts and their first updates.
	/// </summary>
	static void Level() { Run("click Play", "wait 0.04"); }
	/// <summary>
	/// Unlike Program's Named, this returns null for a missing name, and unlike GameObject.Find it
	/// sees inactive objects.
	/// </summary>
	static GameObject Named(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
	static T Get<T>(string name) where T : Component => Named(name).GetComponent<T>();
	/// <summary>
	/// The counter lives on for the whole run, so tests compare it with a count taken beforehand.
	/// </summary>
	static int Adverts => AdmobAd.Instance().interstitialsRequested;

	[Fact]
	public void TitleStoresFirstRunDefaultsAndAppliesAStoredChoice() {
		// With preferences empty, the title stores defaults: graphics level 3, quality 5 and money
		// shown as 100.
		Assert.Equal(3, PlayerPrefs.GetInt("GraphicLevel"));
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.False(Get<Button>("GraphicHigh").interactable);
		Assert.Equal("100", Get<Text>("MoneyText").text);
		PlayerPrefs.SetInt("GraphicLevel", 1);
		PlayerPrefs.SetInt("Money", 250);
		// A second start reads the stored choice: graphics level 1 gives quality 1 and disables
		// the low button instead.
		Program.Start();
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.False(Get<Button>("GraphicLow").interactable);
		Assert.True(Get<Button>("GraphicHigh").interactable);
		Assert.Equal("250", Get<Text>("MoneyText").text);
	}

	[Fact]
	public void GraphicsButtonsSetQualitySaveItAndSwitchOnlyTheirOwnButtonOff() {
		var buttons = new[] { "GraphicLow", "GraphicMed", "GraphicHigh" };
		var methods = new[] { "GraphicsLow", "GraphicsMed", "GraphicsHigh" };
		for (var i = 0; i < 3; i++) {
			Run("click " + methods[i]);
			// Button i sets quality 2i+1 and stores i+1: low gives 1 and 1, medium gives 3 and 2,
			// and high gives 5 and 3.
			Assert.Equal(2 * i + 1, QualitySettings.GetQualityLevel());
			Assert.Equal(i + 1, PlayerPrefs.GetInt("GraphicLevel"));
			for (var j = 0; j < 3; j++)
				Assert.Equal(i != j, Get<Button>(buttons[j]).interactable);
		}
	}

	[Fact]
	public void TitlePanelsPlayTheirAnimations() {
		foreach (var (method, panel) in new[] { ("GraphicsIn", "GraphicsPanel"), ("GraphicsOut", "GraphicsPanel"), ("MissionsIn", "MissionsPanel"), ("MissionsOut", "MissionsPanel") }) {
			Run("click " + method);
			Assert.True(Get<Animator>(panel).GetCurrentAnimatorStateInfo(0).IsName(method));
		}
	}

	[Fact]
	public void PlayAndIntroLoadLevel1AndAskForAnAdvert() {
		foreach (var button in new[] { "Play", "Intro" }) {
			Program.Start();
			var adverts = Adverts;
			// One frame is enough, because the requested load runs at the end of it.
			Run("click " + button, "wait 0.02");
			Assert.Equal(1, Application.loadedLevel);
			Assert.NotNull(GameObject.Find("Level1Manager"));
			Assert.Equal(adverts + 1, Adverts);
		}
	}

	[Fact]
	public void LevelShowsTheSavedMoneyAndEscapeGoesBackToTitle() {
		PlayerPrefs.SetInt("Money", 250);
		Level();
		Assert.Equal("250", Get<Text>("MoneyText").text);
		Run("key escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Title"));
	}

	[Fact]
	public void PlayerEntersTheVanLeavesItAtTheSpawnPointAndWalksAway() {
		Level();
		var button = Named("EnterVehicleButton");
		var player = Named("Player");
		var van = Named("Van");
		// The player's trigger now reaches the van's boxes; three frames let the contact register
		// and the button appear.
		Run("move Player 2 0 0", "wait 0.06");
		Assert.True(button.activeSelf);
		Run("click EnterVehicle");
		Assert.NotNull(GameObject.Find("VehicleCamera(Clone)"));
		Assert.False(player.activeSelf);
		Assert.True(van.GetComponent<CarUserControl>().enabled && van.GetComponent<CarAudio>().enabled);
		// SpawnPoint has moved with the van from (2, 0, 0) to (2, 0, 30), which is where the
		// player must reappear.
		Run("move Van 4 0 30", "click ExitVehicle", "wait 0.06");
		Assert.True(player.activeSelf);
		Assert.Equal(new Vector3(2, 0, 30), player.transform.position);
		Assert.False(van.GetComponent<CarUserControl>().enabled || van.GetComponent<CarAudio>().enabled);
		Assert.Null(GameObject.Find("VehicleCamera(Clone)"));
		Assert.True(button.activeSelf);
		// At x -10 the trigger spans -12 to -8, away from the van's boxes at x 3 to 5, so the
		// button goes off.
		Run("move Player -10 0 30", "wait 0.04");
		Assert.False(button.activeSelf);
		Assert.Equal("Vehicle", van.tag);
	}

	[Fact]
	public void PedalsSetAndClearTheAccelerator() {
		Level();
		Run("click Accelerate");
		Assert.True(GameManager.acceleratorOn);
		Run("click NotAccelerateCar");
		Assert.False(GameManager.acceleratorOn);
	}

	[Fact]
	public void PauseStopsTimeAndUnPauseResumesIt() {
		Level();
		var level = Get<Level1Manager>("Level1Manager");
		Run("click Pause", "wait 0.02");
		// Sampled after the pause frame, so later frames with timeScale at 0 must leave it
		// unchanged.
		var timer = level.timer;
		Run("wait 0.1");
		Assert.True(Named("PausePanel").activeSelf);
		Assert.Equal(timer, level.timer);
		Run("click UnPause", "wait 0.1");
		Assert.False(Named("PausePanel").activeSelf);
		Assert.True(level.timer > timer);
	}

	[Fact]
	public void WaterEndsTheGameRetryReloadsAndQuitGoesToTitle() {
		Level();
		Run("move Player -20 0 0", "wait 0.06");
		Assert.True(Named("GameOverPanel").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("click Retry", "wait 0.04");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Named("GameOverPanel").activeSelf);
		Assert.Equal(1, Time.timeScale);
		var adverts = Adverts;
		Run("click Quit", "wait 0.02");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(adverts + 1, Adverts);
	}

	[Fact]
	public void EndGameRunsOnce() {
		Level();
		// After the water has ended the game, UnPause must bring time back, and later frames must
		// not stop it again.
		Run("move Player -20 0 0", "wait 0.06", "click UnPause", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TailingTooCloseEndsTheGameWithOneAdvert() {
		Level();
		Assert.Equal(35, Get<Slider>("DistanceSlider").value);
		Assert.Equal(Color.green, Get<Image>("SliderFill").color);
		var adverts = Adverts;
		// With the van at z 0, the gap becomes 25.
		Run("move YellowVan 4 0 25", "wait 0.1");
		Assert.Equal("You got too close and spooked the driver!", Get<Text>("GameOverReason").text);
		Assert.True(Named("GameOverPanel").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(adverts + 1, Adverts);
	}

	[Fact]
	public void DistanceBandIsGreenFrom50To100AndTheVanIsLostAt125() {
		Level();
		// The van stays at z 0, so each z is the gap: 50 and 100 are the green band's edges, while
		// 49, 101 and 26 are red, and 26 is still not a game over.
		foreach (var (z, green) in new[] { (50, true), (49, false), (100, true), (101, false), (26, false) }) {
			Run("move YellowVan 4 0 " + z, "wait 0.02");
			Assert.Equal(green ? Color.green : Color.red, Get<Image>("SliderFill").color);
		}
		Assert.False(Named("GameOverPanel").activeSelf);
		Run("move YellowVan 4 0 125", "wait 0.02");
		Assert.Equal("You lost him. Try and keep up!", Get<Text>("GameOverReason").text);
	}

	[Fact]
	public void MissionStepsFromTheYellowVanToTheHotel() {
		Level();
		var level = Get<Level1Manager>("Level1Manager");
		Run("wait 7.1");
		Assert.True(level.gamePanel.activeSelf);
		Assert.Null(GameObject.Find("CameraHotel"));
		Run("click InVanTrigger");
		Assert.Equal(1, Level1Manager.mission1Stage);
		// A gap of 60 keeps the chase green while the yellow van's box lands on VanEnd's at z 200.
		Run("move Van 4 0 140", "move YellowVan 4 0 200", "wait 0.04");
		Assert.Null(GameObject.Find("VanEnd"));
		Assert.Equal(2, Level1Manager.mission1Stage);
		Assert.True(level.parkArrow.activeSelf);
		Assert.NotNull(GameObject.Find("YellowVan"));
		Run("wait 1");
		Assert.Null(GameObject.Find("YellowVan"));
		// The van's boxes now overlap ParkArea1's trigger at (12, 0, 200).
		Run("move Van 12 0 200", "wait 0.04");
		Assert.Equal(3, Level1Manager.mission1Stage);
		Assert.True(level.parkArrow2.activeSelf && !level.parkArrow.activeSelf);
		// ParkArea2's trigger lies at (-10, 0, -10).
		Run("move Van -10 0 -10", "wait 0.04");
		Assert.Equal("Mission Complete", level.mission1.text);
		Assert.True(level.missionCompletePanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AimingShowsRifleAndCrosshairZoomsInAndTurnsTheBodyAfterASecond() {
		Level();
		var camera = Get<Camera>("MainCamera");
		var crosshair = Named("Crosshair");
		var endpoint = Named("Endpoint");
		var body = Get<BodyMove>("Body");
		Run("click RifleOn", "wait 0.5");
		Assert.True(Named("RifleSkorpion").activeSelf && crosshair.GetComponent<Renderer>().enabled);
		Assert.Equal(25, camera.fieldOfView, 3);
		Run("axis Mouse X 1", "wait 0.1");
		// Five frames with Mouse X at 1 must put the endpoint at x 1.
		Assert.Equal(1, endpoint.transform.position.x, 3);
		Assert.Equal(endpoint.transform.position, crosshair.transform.position);
		Assert.False(body.bodyMove);
		Run("axis Mouse X 0", "move VanEnd 0 0.5 10", "wait 0.5");
		// VanEnd's box now spans z 9 to 11, and its front face at z 9 is where the crosshair must
		// land.
		Assert.Equal(new Vector3(0, 0.5f, 9), crosshair.transform.position);
		Assert.True(body.bodyMove);
		// The rifle turned toward the van on the right: the body faces along that aim.
		Named("BulletSpawnPoint").transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		Run("move VanEnd 4 0 200", "wait 0.02");
		Assert.Equal(1, body.transform.forward.x, 3);
		Run("click RifleOff", "wait 0.1");
		Assert.False(Named("RifleSkorpion").activeSelf || crosshair.GetComponent<Renderer>().enabled);
		Assert.Equal(30, camera.fieldOfView, 3);
	}

	[Fact]
	public void ShotsLeaveHolesFivePerSecondAndHitTheEnemyAfterThePlayerWalkedPastIt() {
		Level();
		var vanEnd = Named("VanEnd");
		Run("move VanEnd 0 0.5 10", "click RifleOn", "click Shooting", "wait 1", "click StopShooting", "wait 0.3");
		// Five holes come from one second of firing, each parented to VanEnd, the box they hit.
		Assert.Equal(5, Engine.objects.Count(g => g.name == "BulletHole(Clone)" && g.transform.parent == vanEnd.transform));
		Assert.False(Get<Animator>("Player").GetBool("RifleShoot"));
		var driver = Get<ActionsGirl>("Driver");
		// At z 9 the player's 4-deep trigger spans z 7 to 11 and touches the driver at z 10;
		// walking back must leave it an enemy.
		Run("move VanEnd 4 0 200", "move Driver 0 0 10", "move Player 0 0 9", "wait 0.06", "move Player 0 0 0", "wait 0.06");
		Assert.Equal("Enemy", driver.tag);
		Run("click Shooting", "wait 0.04");
		Assert.Equal(1, driver.hits);
	}

	[Fact]
	public void EnemyStaysOrWalksRunsWhenHitAndDiesOnTheSecondHitDroppingMoney() {
		Level();
		var driver = Named("Driver");
		var pedestrian = Named("Pedestrian");
		var start = pedestrian.transform.position;
		// 175 frames: the stationary driver must not move while the pedestrian walks on in z.
		Run("wait 3.5");
		Assert.Equal(new Vector3(12, 0, 208), driver.transform.position);
		Assert.True(pedestrian.transform.position.z > start.z);
		Assert.Equal(Quaternion.identity, pedestrian.transform.rotation);
		Run("move Driver 0 0 10", "click RifleOn", "click Shooting", "wait 0.1");
		var animator = driver.GetComponent<Animator>();
		Assert.True(driver.transform.position.z > 10 && animator.GetBool("Damage"));
		Assert.False(driver.GetComponent<Rigidbody>().isKinematic);
		// The second hit comes within these frames: the body turns kinematic, its collider is off
		// and money lies one unit above it.
		Run("wait 0.3");
		Assert.True(driver.GetComponent<Rigidbody>().isKinematic);
		Assert.False(driver.GetComponent<Collider>().enabled);
		Assert.Equal(driver.transform.position + Vector3.up, GameObject.Find("Money(Clone)").transform.position);
		Run("click Attack");
		Assert.True(animator.GetBool("Attack") && animator.GetBool("Aiming"));
		Run("click Jump");
		Assert.True(animator.GetBool("Jump") && !animator.GetBool("Aiming"));
		Run("click Aiming");
		Assert.True(animator.GetBool("Aiming"));
		Run("click Sitting");
		Assert.True(animator.GetBool("Squat") && !animator.GetBool("Aiming"));
	}

	[Fact]
	public void HurtAnimationIsNeverTheSameTwiceRunning() {
		Level();
		var pedestrian = Get<ActionsGirl>("Pedestrian");
		var last = -1;
		for (var i = 0; i < 30; i++) {
			pedestrian.Damage();
			var hurt = (int)pedestrian.GetComponent<Animator>().parameters["DamageID"];
			Assert.NotEqual(last, hurt);
			last = hurt;
		}
	}

	[Fact]
	public void PlayerPicksUpTheDroppedMoneyAndItIsSaved() {
		Level();
		Run("move Driver 0 0 10", "click RifleOn", "click Shooting", "wait 0.4", "click StopShooting");
		var money = GameObject.Find("Money(Clone)");
		var value = money.GetComponent<MoneyScript>().moneyValue;
		Assert.InRange(value, 10, 199);
		// Walking onto the clone collects it: the clone is destroyed and the starting 100 grows by
		// its value.
		Run("move Player 0 0 10", "wait 0.06");
		Assert.False(money);
		Assert.Equal(100 + value, PlayerPrefs.GetInt("Money"));
		Assert.Equal((100 + value).ToString(), Get<Text>("MoneyText").text);
	}

	[Fact]
	public void OnlyMoneyClonesArePickedUp() {
		Level();
		var prefab = Get<ActionsGirl>("Driver").moneyPrefab;
		prefab.SetActive(true);
		// The prefab itself, switched on and placed on the player, must not be collected.
		Run("move Money 0 0 0", "wait 0.1");
		Assert.True(prefab);
		Assert.Equal(100, GameManager.money);
	}

	[Fact]
	public void MiniMapFollowsThePlayerAtHeight50AndTheLaserReaches1000() {
		Level();
		Run("move Player 3 0 7", "wait 0.02");
		// The minimap keeps the player's x and z at height 50.
		Assert.Equal(new Vector3(3, 50, 7), Named("MiniMapCamera").transform.position);
		Assert.Equal(new Vector3(0, 0, 1000), Get<LineRenderer>("Laser").positions[1]);
	}
}
