/*
 * Runs the first mission: a tail-the-van distance check plus a stage counter that changes the
 * objective text and arrows. mission1Stage goes from 0 to 1 in InVanTrigger, and from 1 to 2 once
 * the static vanEnd is set. Stages 3 and 4 are never set in this class; they are only reacted to
 * here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level1Manager : MonoBehaviour {
	public Text mission1;
	public Text gameOverReason;
	public Slider distanceSlider;
	public Image slider;
	public Transform yellowVan;
	public Transform player;
	public float distance;
	public float actualDistance;
	public bool gameOver;
	public GameObject gameOverPanel;
	public GameObject gamePanel;
	public GameObject missionCompletePanel;
	public GameObject cameraHotel;
	public float timer;
	public bool runningAdvert;
	public static bool vanEnd;
	public GameObject parkArrow;
	public GameObject parkArrow2;
	public static int mission1Stage;

	// Use this for initialization
	void Start () {
		mission1.text = "A van leaving the hotel has a familiar driver. Get In The Van and stay close.";
		timer = 0;
		runningAdvert = false;
		vanEnd = false;
		mission1Stage = 0;
		Time.timeScale = 1;
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!gameOver) {
			timer += 1 * Time.deltaTime;
			if (yellowVan) { 
				distance = Vector3.Distance (yellowVan.position, player.position);
				// Subtracting 25 makes the slider read from 0. For example, a distance of 60 gives
				// 35, which is inside 25 to 75, so the bar is green. A distance of 40 gives 15,
				// which turns the bar red.
				actualDistance = distance - 25;
				distanceSlider.value = actualDistance;
				if (actualDistance < 25 || actualDistance > 75) { 
					slider.color = Color.red;
				} else {
					slider.color = Color.green;
			}
	
				// Ends the run when the raw distance is 25 or less, or 125 or more.
				if (actualDistance <= 0 || actualDistance >= 100) { 
					GameOver ();
				}
			}
		}
		// The timer only counts while the game is not over, and once it passes 7 this block runs
		// every frame.
		if (timer > 7) {
			gamePanel.SetActive(true);
			Destroy (cameraHotel);
		}
		if (vanEnd && mission1Stage == 1) {
			mission1.text = "Park the van at the area shown and enter the shipping yard.";   
			parkArrow.SetActive(true);
			mission1Stage = 2;
		}
		if (mission1Stage == 3) {
			mission1.text = "Shoot the driver, take the money and drive the van back the hotel.";
			parkArrow.SetActive(false);
			parkArrow2.SetActive(true);
				}
		if (mission1Stage == 4) {
			mission1.text = "Mission Complete";
			parkArrow2.SetActive(false);
			missionCompletePanel.SetActive(true);
			Time.timeScale = 0;
		}



	}

	public void InVanTrigger() {
		mission1.text = "Stay close but not too close";
		mission1Stage = 1;
	}

	void GameOver() {
		gameOver = true;
		Time.timeScale = 0;
		gameOverPanel.SetActive(true);
		Debug.Log ("Gameover");
		// This checks the raw distance, so a value below 50 can only mean the near case, where
		// actualDistance is 0 or less.
		if (distance < 50) {
						gameOverReason.text = "You got too close and spooked the driver!";
				} else {
			gameOverReason.text = "You lost him. Try and keep up!";
				
			}
		if (!runningAdvert) {
						Debug.Log("runningAd");
						runningAdvert = true;
						Advert ();
				}
	}
	void Advert() {
		AdmobAd.Instance ().LoadInterstitialAd();
		Debug.Log ("Advert");
	}
}
