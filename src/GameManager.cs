/*
 * Switches the player between walking and driving, and runs the money readout, pause and game-over
 * screens. The static vehicle field decides whether the enter button shows. EnterVehicle and
 * ExitVehicle must be called in pairs, since ExitVehicle destroys the camera clone that
 * EnterVehicle made and places the player at the vehicle's SpawnPoint child. The static gameOver
 * flag is polled each frame and routed through EndGame.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public GameObject fpsPlayer;
	public static GameObject vehicle;
	public GameObject vehicleCamera;
	public GameObject vehicleMainCam;
	public GameObject enterVehicleButton;
	public GameObject vehicleSelected;
	public GameObject camClone;
	public GameObject newCamPrefab;
	public GameObject gameOverPanel;
	public GameObject pausePanel;
	public static bool gameOver;
	public bool gameEnding;
	public static bool acceleratorOn;
	public static int money;
	public Text moneyText;

	// Use this for initialization
	void Start () {
		fpsPlayer.SetActive (true);
		// Time scale is reset here because Pause and EndGame freeze it at zero, and that value
		// would otherwise carry into a reloaded scene.
		Time.timeScale = 1;
		gameEnding = false;
		gameOver = false;
		// Reads the saved total, which comes back as 0 when no Money key has been saved.
		money = PlayerPrefs.GetInt("Money");

	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKey("escape"))
			Application.LoadLevel(0);
		if (vehicle) {
			enterVehicleButton.SetActive(true);
		} else {
			enterVehicleButton.SetActive(false);
		}

		vehicleSelected = vehicle;
		if (gameOver) {
			EndGame();
		}
	}
	void FixedUpdate() {
		// The text is rebuilt every physics step, so changes to the static money field show
		// without an explicit refresh.
		moneyText.text = string.Empty + money;

	}
	public void EnterVehicle() {



		camClone = Instantiate(newCamPrefab, fpsPlayer.transform.position, fpsPlayer.transform.rotation) as GameObject;

		fpsPlayer.SetActive(false);

		(vehicle.GetComponent("CarUserControl") as MonoBehaviour).enabled = true;
		(vehicle.GetComponent("CarAudio") as MonoBehaviour).enabled = true;

	}

	public void ExitVehicle() {
		(vehicle.GetComponent("CarUserControl") as MonoBehaviour).enabled = false;
		(vehicle.GetComponent("CarAudio") as MonoBehaviour).enabled = false;

		Vector3 spawnPoint = vehicle.transform.FindChild("SpawnPoint").position;
		fpsPlayer.transform.position = spawnPoint;
		fpsPlayer.SetActive(true);

		Destroy(camClone);
	}

	public void Accelerate() {
		acceleratorOn = true;
	}

	public void NotAccelerateCar() {
		acceleratorOn = false;
	}
	public void Braking() {

	}

	public void NotBraking() {

	}
	public void BrakingReset() {

	}
	public void EndGame() {
		// Update calls this every frame while gameOver stays true, so gameEnding makes the freeze
		// and the panel happen only once.
		if (!gameEnding) {
		Time.timeScale = 0;
		gameEnding = true;
		gameOverPanel.SetActive(true);
		}
	}
	
	public void Quit() {
		Application.LoadLevel ("Title");
		Advert();
	}
	public void Retry() {
		Application.LoadLevel (Application.loadedLevel);
	}
	public void Pause() {
		Time.timeScale = 0;
		pausePanel.SetActive (true);
	}
	public void UnPause() {
		Time.timeScale = 1;
		pausePanel.SetActive (false);
	}
	void Advert() {
		AdmobAd.Instance ().LoadInterstitialAd();
		Debug.Log ("Advert");
	}

}
