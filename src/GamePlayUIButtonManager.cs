/*
 * Handles the in-game buttons. It freezes the scene on load, then starts play, pauses and resumes,
 * switches weapon and camera, restarts and moves to the next level. It drives GameUI by writing
 * its Mode field and changes Time.timeScale around it. The static startGamePlay gate keeps the
 * pause, weapon and camera buttons inert until PlayButton runs. Level progress lives in
 * PlayerPrefs: SelectLevel holds the zero-based level index, and LevelN keys record the unlocks
 * that the level selection screen reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GamePlayUIButtonManager: MonoBehaviour {

	/// <summary>
	/// Static so GameUI can read it; Start resets it to false, so a reloaded scene starts gated
	/// again.
	/// </summary>
	public static bool startGamePlay;
	private GameUI menu;
	private FlightSystem flight;
	private FlightView View;

	private void Start () {
		AnimatorControllerScript.tutorailChangeWeapon = false;
		AnimatorControllerScript.tutorailChangeCAm = false;
		startGamePlay = false;
		// The scene stays frozen until PlayButton sets the scale back to 1.
		Time.timeScale = 0;
		Debug.Log ("Time Scale :" + Time.timeScale);
		menu = (GameUI) FindObjectOfType (typeof(GameUI));
		flight = (FlightSystem) FindObjectOfType (typeof(FlightSystem));
		View = (FlightView) FindObjectOfType (typeof(FlightView));
	}

	public void GameRestart() {
		Application.LoadLevel (Application.loadedLevelName);
	}

	public void MainMenu() {
		Application.LoadLevel ("Mainmenu");
		// This write still runs, because the scene switch does not happen inside the LoadLevel
		// call.
		PlayerPrefs.SetInt ("startappsad", 1);
	}

	public void Resume() {
		// Mode 0 is gameplay. Setting only the scale would leave GameUI in pause, and its Mode 2
		// OnGUI branch would force the scale back to 0.
		menu.Mode = 0;
		Time.timeScale = 1;
	}

	public void PausedButton() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			PlayerPrefs.SetInt ("GameOverAd",1);
		}
		if (startGamePlay) {
			menu.Mode = 2;
			// GameUI's Mode 2 branch sets the scale back to 0 on its next OnGUI pass, so this 1
			// does not keep the game running.
			Time.timeScale = 1;
		}
	}
	public void ChangeWeapon() {
		if (startGamePlay) {
			if (flight) {
				flight.WeaponControl.SwitchWeapon ();
			}
			// The weapon tutorial step counts only after the camera step, so the camera must be
			// switched first.
			if(AnimatorControllerScript.tutorailChangeCAm){
				AnimatorControllerScript.tutorailChangeWeapon = true;

			}
		}
	}
	public void ChangeCamera() {
		if (startGamePlay) {
			if (View) {
				View.SwitchCameras ();
				AnimatorControllerScript.tutorailChangeCAm = true;
			}
		}
	}

	public void NextButton(){
		// Each branch moves index n (0-6) to n+1, marks key Level{n+2} unlocked and loads
		// Fighter{n+2}. For example, SelectLevel 2 becomes 3, Level4 is set and Fighter4 loads.
		// Index 7 keeps 7 and loads Fighter8 again; any other value does nothing.
		if (PlayerPrefs.GetInt ("SelectLevel") == 0) {
			PlayerPrefs.SetInt ("SelectLevel",1);
			PlayerPrefs.SetInt ("Level2",1);
			Loaderr ();
			Application.LoadLevel ("Fighter2");
		}
		else if (PlayerPrefs.GetInt ("SelectLevel") == 1) {
			PlayerPrefs.SetInt ("SelectLevel",2);
			PlayerPrefs.SetInt ("Level3",1);
			Loaderr ();
			Application.LoadLevel ("Fighter3");
		}
		else if (PlayerPrefs.GetInt ("SelectLevel") == 2) {
			PlayerPrefs.SetInt ("SelectLevel",3);
			PlayerPrefs.SetInt ("Level4",1);

			Loaderr ();
			Application.LoadLevel ("Fighter4");
		}
		else if (PlayerPrefs.GetInt ("SelectLevel") == 3) {
			PlayerPrefs.SetInt ("SelectLevel",4);
			PlayerPrefs.SetInt ("Level5",1);

			Loaderr ();
			Application.LoadLevel ("Fighter5");
		}
		else if (PlayerPrefs.GetInt ("SelectLevel") == 4) {
			PlayerPrefs.SetInt ("SelectLevel",5);
			PlayerPrefs.SetInt ("Level6",1);
			Loaderr ();
			Application.LoadLevel ("Fighter6");
		}
		else if (PlayerPrefs.GetInt ("SelectLevel") == 5) {

			PlayerPrefs.SetInt ("SelectLevel",6);
			PlayerPrefs.SetInt ("Level7",1);
			Loaderr ();
			Application.LoadLevel ("Fighter7");
		}
		else if (PlayerPrefs.GetInt ("SelectLevel") == 6) {
			PlayerPrefs.SetInt ("SelectLevel",7);
			PlayerPrefs.SetInt ("Level8",1);
			Loaderr ();
			Application.LoadLevel ("Fighter8");
		}
		else if (PlayerPrefs.GetInt ("SelectLevel") == 7) {
			PlayerPrefs.SetInt ("SelectLevel",7);
			PlayerPrefs.SetInt ("Level8",1);
			Loaderr ();
			Application.LoadLevel ("Fighter8");
		}
	


	}

	public void PlayButton(){
		// Opens the gate for the pause, weapon and camera buttons and for GameUI's HUD refresh.
		startGamePlay = true;
		// Every index from 0 to 7 hides the dialog; any other value leaves it as it is.
		if (PlayerPrefs.GetInt ("SelectLevel") == 0) {
			menu.btn_dialog.SetActive (false);
		} 
		if (PlayerPrefs.GetInt ("SelectLevel") == 1) {
			menu.btn_dialog.SetActive (false);
		} 
		if (PlayerPrefs.GetInt ("SelectLevel") == 2) {
			menu.btn_dialog.SetActive (false);
		} 
		if (PlayerPrefs.GetInt ("SelectLevel") == 3) {
			menu.btn_dialog.SetActive (false);
		} 
		if (PlayerPrefs.GetInt ("SelectLevel") == 4) {
			menu.btn_dialog.SetActive (false);
		} 
		if (PlayerPrefs.GetInt ("SelectLevel") == 5) {
			menu.btn_dialog.SetActive (false);
		} 
		if (PlayerPrefs.GetInt ("SelectLevel") == 6) {
			menu.btn_dialog.SetActive (false);
		} 
		if (PlayerPrefs.GetInt ("SelectLevel") == 7) {
			menu.btn_dialog.SetActive (false);
		} 
		Time.timeScale = 1;
	}

	private void Loaderr(){
		// Starts the platform's busy spinner before a scene load. The Small style here differs
		// from the one on the level selection screen.
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
	}
}
