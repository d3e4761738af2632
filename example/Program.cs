// The host's part of the game: it registers the Title and Level1 scenes and builds each in code,
// with the objects and Inspector wiring that the engine's scene files would hold, runs the frame
// loop and takes the player's input as typed commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Car;
using Object = UnityEngine.Object;

/// <summary>
/// The static constructor runs before Main or a test first uses the class, so the scene list is
/// filled before any load.
/// </summary>
public static class Program {
	const string help = "Commands: click METHOD, key NAME, axis NAME VALUE, move OBJECT X Y Z, wait SECONDS, show OBJECT";

	static Program() {
		// This order fixes the indices: Title is scene 0, which Start loads, and Level1 is scene
		// 1.
		Application.scenes.Add(("Title", BuildTitle));
		Application.scenes.Add(("Level1", BuildLevel1));
	}

	/// <summary>
	/// An exception from parsing or from Named is printed and reading goes on; exceptions thrown
	/// inside scripts are caught and printed in Engine.Send.
	/// </summary>
	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Command(line);
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	/// <summary>
	/// Loads scene 0 and runs its first frame.
	/// </summary>
	public static void Start() {
		Engine.Load(0);
		// Awake and Start run only inside a frame, so this one starts the title's scripts.
		Engine.Frame();
	}

	public static void Command(string line) {
		// An empty line gives no words, so FirstOrDefault yields null and the help is printed.
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault()) {
			// Only public parameterless methods declared by the script's own class match, on
			// enabled or disabled scripts of objects active in the hierarchy; no frame runs, and a
			// name that no script declares does nothing.
			case "click" when word.Length == 2:
				// A UI button: the method on every script of an active object that declares it.
				foreach (var script in Engine.Scripts())
					if (script.GetType().GetMethod(word[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) != null)
						Engine.Send(script, word[1]);
				break;
			// The key is held for exactly one frame, so GetKey is true only in that frame.
			case "key" when word.Length == 2:
				Input.held.Add(word[1]);
				Engine.Frame();
				Input.held.Remove(word[1]);
				break;
			// For "axis Mouse X 1" the name is "Mouse X" and the value 1; it stays until set
			// again.
			case "axis" when word.Length > 2:
				// Axis names hold spaces, as in "Mouse X".
				CrossPlatformInputManager.axes[string.Join(" ", word[1..^1])] = float.Parse(word[^1]);
				break;
			// Children move by the same offset; contacts at the new place show only on the next
			// frame.
			case "move" when word.Length == 5:
				Named(word[1]).transform.position = new Vector3(float.Parse(word[2]), float.Parse(word[3]), float.Parse(word[4]));
				break;
			case "wait" when word.Length == 2:
				// At 0.02 s a frame, "wait 0.1" runs 5 frames and "wait 0.06" runs 3. With
				// Time.timeScale at 0 the frames still run, but the clock stands still.
				for (var frames = (int)Math.Round(float.Parse(word[1]) / 0.02f); frames > 0; frames--)
					Engine.Frame();
				break;
			case "show" when word.Length == 2:
				Show(Named(word[1]));
				break;
			default:
				Console.WriteLine(help);
				break;
		}
	}

	/// <summary>
	/// Searches inactive objects too, so hidden panels and prefabs can be moved; with duplicate
	/// names the earliest created is found.
	/// </summary>
	static GameObject Named(string name) => Engine.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException(name + " is not in the scene");

	static void Show(GameObject g) {
		Console.WriteLine(g.name + ": active " + g.activeInHierarchy + ", tag " + g.tag + ", position " + g.transform.position + ", rotation " + g.transform.rotation + ", parent " + Format(g.transform.parent));
		// Component 0 is the Transform, already printed above.
		foreach (var c in g.components.Skip(1)) {
			var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + " " + Format(f.GetValue(c)))));
		}
	}

	/// <summary>
	/// Destroyed engine objects print as null through Object's bool conversion; strings are matched
	/// before IEnumerable so they do not print as lists of characters.
	/// </summary>
	static string Format(object value) => value switch {
		null => "null",
		Object o when !o => "null",
		string s => s,
		System.Collections.IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
		_ => value.ToString(),
	};

	/// <summary>
	/// Coordinates are world ones, not offsets from the parent: VanBody at (4, 1, 0) sits one unit
	/// above the van at (4, 0, 0).
	/// </summary>
	static GameObject Place(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		g.transform.parent = parent?.transform;
		return g;
	}

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	/// <summary>
	/// Engine.Live leaves inactive objects out, so their scripts and colliders do nothing and Find
	/// misses them; Instantiate's copies start active.
	/// </summary>
	static GameObject Inactive(string name, GameObject parent = null) {
		var g = Place(name, 0, 0, 0, parent);
		g.SetActive(false);
		return g;
	}

	static void Box(GameObject g, float x, float y, float z, bool trigger = false) {
		var box = g.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
	}

	static void BuildTitle() {
		var title = Add<Title>("Title");
		title.graphicsPanelAnim = Add<Animator>("GraphicsPanel");
		title.missionsPanelAnim = Add<Animator>("MissionsPanel");
		title.graphicLow = Add<Button>("GraphicLow");
		title.graphicMed = Add<Button>("GraphicMed");
		title.graphicHigh = Add<Button>("GraphicHigh");
		title.moneyText = Add<Text>("MoneyText");
	}

	static void BuildLevel1() {
		// The player at the origin faces z; its children move with it.
		var player = Place("Player", 0, 0, 0, tag: "Player");
		Box(player, 1, 2, 1);
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animator>();
		var playerScript = player.AddComponent<PlayerScript>();
		// This 4-wide trigger spans x -2 to 2 and misses the van's boxes at x 3 to 5; "move Player
		// 2 0 0" shifts it to 0 to 4, where it reaches them.
		var reach = Place("PlayerTrigger", 0, 0, 0, player);
		Box(reach, 4, 2, 4, true);
		reach.AddComponent<VehicleCollider>();
		playerScript.playerCamera = Place("MainCamera", 0, 1.5f, 0, player, "MainCamera").AddComponent<Camera>();
		playerScript.playerCamera.fieldOfView = 50;
		playerScript.rifleSkorpion = Inactive("RifleSkorpion", player);
		var spawnPoint = Place("BulletSpawnPoint", 0, 0.5f, 0.6f, player);
		// One spawn point serves the rifle, the pistol and BodyMove, so turning it turns all three
		// aims.
		playerScript.rifleBulletSpawnPoint = playerScript.pistolBulletSpawnPoint = spawnPoint;
		Place("Body", 0, 1, 0, player).AddComponent<BodyMove>().rifleSpawnPoint = spawnPoint;
		var laser = Place("Laser", 0, 0.5f, 0.6f, player);
		laser.AddComponent<LineRenderer>();
		laser.AddComponent<LaserSight>();
		playerScript.camZoomSpeed = 50;
		playerScript.horizontalSpeed = playerScript.verticalSpeed = 10;
		playerScript.bulletHolePrefab = Inactive("BulletHole");
		playerScript.bulletSoundPrefab = Inactive("BulletSound");
		Place("Crosshair", 0, 0.5f, 20).AddComponent<Renderer>();
		Place("Endpoint", 0, 0.5f, 20);
		var miniMap = Place("MiniMapCamera", 0, 50, 0);
		miniMap.AddComponent<Camera>();
		miniMap.AddComponent<MiniMap>().target = player;

		// The player's van beside it, and the yellow van 60 ahead on the same road.
		var van = Place("Van", 4, 0, 0, tag: "Vehicle");
		van.AddComponent<Rigidbody>();
		van.AddComponent<CarUserControl>().enabled = false;
		van.AddComponent<CarAudio>().enabled = false;
		Box(Place("VanBody", 4, 1, 0, van, "Vehicle"), 2, 2, 4);
		Box(Place("VanBase", 4, 0, 0, van, "PlayerVan"), 2, 0.4f, 4);
		// It moves with the van: after "move Van 4 0 30" it is at (2, 0, 30).
		Place("SpawnPoint", 2, 0, 0, van);
		var yellowVan = Place("YellowVan", 4, 0, 60);
		Box(yellowVan, 2, 2, 4);
		yellowVan.AddComponent<Rigidbody>();
		yellowVan.AddComponent<VanScript>();
		Box(Place("VanEnd", 4, 0, 200), 2, 2, 2);
		var parkArea = Place("ParkArea1", 12, 0, 200);
		Box(parkArea, 6, 2, 6, true);
		parkArea.AddComponent<ParkArea>().parkArea = 1;
		parkArea = Place("ParkArea2", -10, 0, -10);
		Box(parkArea, 6, 2, 6, true);
		parkArea.AddComponent<ParkArea>().parkArea = 2;

		var money = Inactive("Money");
		money.AddComponent<MoneyScript>();
		Box(money, 0.5f, 0.5f, 0.5f);
		var driver = Person("Driver", 12, 208, player, money);
		driver.tag = "Enemy";
		driver.GetComponent<ActionsGirl>().stationary = true;
		Person("Pedestrian", -6, 4, player, money).transform.rotation = Quaternion.LookRotation(new Vector3(0.2f, 0, 1));
		Box(Place("CharacterTurnUp", -6, 0, 8), 8, 2, 1, true);
		// Its box spans x -25 to -15, so a player moved to x -20 is inside it.
		var water = Place("Water", -20, 0, 0);
		Box(water, 10, 1, 10);
		water.AddComponent<WaterCollide>();

		var gameManager = Add<GameManager>("GameManager");
		gameManager.fpsPlayer = player;
		gameManager.enterVehicleButton = Inactive("EnterVehicleButton");
		gameManager.gameOverPanel = Inactive("GameOverPanel");
		gameManager.pausePanel = Inactive("PausePanel");
		gameManager.newCamPrefab = Inactive("VehicleCamera");
		gameManager.newCamPrefab.AddComponent<Camera>();
		gameManager.moneyText = Add<Text>("MoneyText");

		var level = Add<Level1Manager>("Level1Manager");
		level.mission1 = Add<Text>("Mission1");
		// A child of the game-over panel, so it is hidden along with it.
		level.gameOverReason = Place("GameOverReason", 0, 0, 0, gameManager.gameOverPanel).AddComponent<Text>();
		level.distanceSlider = Add<Slider>("DistanceSlider");
		level.slider = Add<Image>("SliderFill");
		level.yellowVan = yellowVan.transform;
		// The field named player gets the van's transform.
		level.player = van.transform;
		level.gameOverPanel = gameManager.gameOverPanel;
		level.gamePanel = Inactive("GamePanel");
		level.missionCompletePanel = Inactive("MissionCompletePanel");
		level.parkArrow = Inactive("ParkArrow");
		level.parkArrow2 = Inactive("ParkArrow2");
		level.cameraHotel = Add<Camera>("CameraHotel").gameObject;
	}

	/// <summary>
	/// All people share the player as their target and the one inactive money prefab.
	/// </summary>
	static GameObject Person(string name, float x, float z, GameObject target, GameObject moneyPrefab) {
		var person = Place(name, x, 0, z);
		person.AddComponent<Animator>();
		Box(person, 1, 2, 1);
		person.AddComponent<Rigidbody>();
		var actions = person.AddComponent<ActionsGirl>();
		actions.target = target.transform;
		actions.moneyPrefab = moneyPrefab;
		return person;
	}
}
