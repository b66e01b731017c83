/*
 * Runs the main menu. It switches between the menu, settings and controls panels, stores the
 * chosen control scheme, resets the sensitivity values and shows the accumulated cash. The control
 * choice is kept in the PlayerPrefs key Touch and mirrored in static flags that stay set across
 * scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class Mainmeu: MonoBehaviour {
	public GameObject menuObject;
	public GameObject settingObject;
	public GameObject selectedControlsObject;
	public Slider resetTiltSlider;
	public Slider resetTouchSlider;
	public static bool tiltController;
	public static float tiltValues;
	public static bool touchController;
	public static float touchValues;

		
	public GameObject lbl_earning;

	
	
	// Use this for initialization
	private void Start () {
		// Restored to 1 because gameplay scenes leave it at 0 on pause or mission complete.
		Time.timeScale = 1;

		menuObject.SetActive (true);
		settingObject.SetActive (false);	
		selectedControlsObject.SetActive (false);
		// Touch 0, which is also what an unset key returns, means touch control; any other value
		// means tilt.
		if (PlayerPrefs.GetInt ("Touch") == 0) {
			touchController = true;
			tiltController = false;
			Debug.Log("touchController");

		} else {
			touchController = false;
			tiltController = true;
				Debug.Log("tiltController");


		}
		Debug.Log("touchController :"+touchController+"  tiltController"+tiltController);
		// Score is the total that GameUI adds each round's earnings to.
		lbl_earning.GetComponent<Text> ().text = "CAsh :" + PlayerPrefs.GetInt ("Score");
	}

	public void Play() {
		Application.LoadLevel ("Plane_Selector");
		PlayerPrefs.SetInt ("GameOverAd",1);
	}

	public void MoreGames() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleDeveloper&hl=en");
	}

	public void ShareGames() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");
	}
	
	public void Setting() {
		menuObject.SetActive (false);
		settingObject.SetActive (true);	
		selectedControlsObject.SetActive (false);
	}

	public void Tilt() {
		// Stores 1 so the next Start picks tilt.
		PlayerPrefs.SetInt ("Touch", 1);
		tiltController = true;
		touchController = false;
		menuObject.SetActive (true);
		settingObject.SetActive (false);
		selectedControlsObject.SetActive (false);
	}
	public void Touch() {
		PlayerPrefs.SetInt ("Touch", 0);
		touchController = true;
		tiltController = false;
		menuObject.SetActive (true);
		settingObject.SetActive (false);
		selectedControlsObject.SetActive (false);
	}
	
	public void Controls() {
		menuObject.SetActive (false);
		settingObject.SetActive (false);
		selectedControlsObject.SetActive (true);
	}
	
	public void ResetControls() {
		// Both sliders go back to 2, and the same value is saved under tiltValue and touchValue.
		resetTiltSlider.value = 2;
		PlayerPrefs.SetFloat("tiltValue", resetTiltSlider.value);	

		resetTouchSlider.value = 2.0f;
		PlayerPrefs.SetFloat("touchValue", resetTouchSlider.value);
	}
	
	public void Back() {
		menuObject.SetActive (true);
		settingObject.SetActive (false);
		selectedControlsObject.SetActive (false);
		
	}
	
	
}
