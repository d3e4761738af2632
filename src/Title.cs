/*
 * Sets up the title menu. On start it fills in default prefs, applies the saved graphics level and
 * shows the saved money. Its button handlers load scenes, slide panels and change quality.
 * GraphicLevel 1, 2 and 3 map to quality indices 1, 3 and 5, and the button for the current level
 * is made non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Title : MonoBehaviour {
	public Animator graphicsPanelAnim;
	public Animator missionsPanelAnim;
	public Button graphicLow;
	public Button graphicMed;
	public Button graphicHigh;
	public Text moneyText;
	// Use this for initialization
	void Start () {
		// On a fresh install the level defaults to 3, so the chain below matches the high setting.
		if (!PlayerPrefs.HasKey ("GraphicLevel")) { 
						PlayerPrefs.SetInt ("GraphicLevel", 3);
				}
		if (PlayerPrefs.GetInt ("GraphicLevel") == 1) {
						graphicLow.interactable = false;
						QualitySettings.SetQualityLevel(1);
				}else if (PlayerPrefs.GetInt ("GraphicLevel") == 2) {
			graphicMed.interactable = false;
			QualitySettings.SetQualityLevel(3);
		}else if (PlayerPrefs.GetInt ("GraphicLevel") == 3) {
			graphicHigh.interactable = false;
			QualitySettings.SetQualityLevel(5);
		}

		if (!PlayerPrefs.HasKey ("Money")) { 
				// Seeds 100 starting money the first time; GameManager reads this key when its
				// scene starts.
				PlayerPrefs.SetInt ("Money", 100);
		}
		moneyText.text = string.Empty + PlayerPrefs.GetInt ("Money");


	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Loads scene index 1, while Intro loads the scene named Level1.
	/// </summary>
	public void Play () {
		Application.LoadLevel(1);
		Advert();
	}
	public void GraphicsIn () {
		graphicsPanelAnim.Play ("GraphicsIn");
	}
	public void GraphicsOut() {
		graphicsPanelAnim.Play ("GraphicsOut");
	}

	public void MissionsIn () {
		missionsPanelAnim.Play ("MissionsIn");
	}

	public void MissionsOut() {
		missionsPanelAnim.Play ("MissionsOut");
	}
	public void GraphicsLow() {
		QualitySettings.SetQualityLevel(1);
		PlayerPrefs.SetInt ("GraphicLevel", 1);
		graphicLow.interactable = false;
		graphicMed.interactable = true;
		graphicHigh.interactable = true;
	}
	public void GraphicsMed() {
		QualitySettings.SetQualityLevel(3);
		PlayerPrefs.SetInt ("GraphicLevel", 2);
		graphicLow.interactable = true;
		graphicMed.interactable = false;
		graphicHigh.interactable = true;
	}
	public void GraphicsHigh() {
		QualitySettings.SetQualityLevel(5);
		PlayerPrefs.SetInt ("GraphicLevel", 3);
		graphicLow.interactable = true;
		graphicMed.interactable = true;
		graphicHigh.interactable = false;
	}
	public void Intro() {
		Application.LoadLevel ("Level1");
		Advert();

	}

	void Advert() {
		AdmobAd.Instance ().LoadInterstitialAd();
				Debug.Log ("Advert");
		}
}
