/*
 * Runs the gameplay HUD and end-of-round flow as a state machine on Mode: 0 play, 1 game over, 2
 * pause, 3 mission complete. OnGUI decides the state, checking the level goals and the
 * out-of-bounds timer, and builds the ammo text. Update shows the matching panels, refreshes the
 * labels and starts delayed coroutines for game over and mission complete. Those coroutines add
 * the round's score to the PlayerPrefs Score total, and callOnce allows one credit per scene.
 * GamePlayUIButtonManager writes Mode for pause and resume, and the HUD stays idle until its
 * startGamePlay flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameUI: MonoBehaviour {

     /// <summary>
     /// Count of objects tagged USS_Wasp. Update refreshes it in its Mode 0 branch only after play
     /// has started and only at level index 5 or more; otherwise it keeps its last value, which
     /// starts at 0.
     /// </summary>
     private int USS_Wasp;

	public GameObject btn_dialog;

	public Sprite[] weapon_Icons;
	public GameObject image_weapon;
	public GameObject lbl_kills;
	public GameObject lbl_score;
	public GameObject lbl_base;
	public GameObject lbl_noOfBullets;
	public GameObject lbl_playerArmor;
	public GameObject lbl_gameOverEaring;
	public GameObject lbl_missionCompleteEaring;
	public GameObject lbl_outofBoundary;
	string str_reload;
	/// <summary>
	/// Ammo text built in OnGUI and shown by Update; it keeps its last value while the weapon has
	/// infinite ammo.
	/// </summary>
	string str_bullets;
	public GameObject gameOver;
	public GameObject missionComplete;
	public GameObject Paused;
	public GameObject gamePlay;
	public GameObject endGamePlay;
	public GameObject[] planes;


	// Gameplay = 0, GameOver = 1, Pause = 2
	public int Mode;
	GameManager game;
	PlayerController play;
	WeaponController weapon;
	/// <summary>
	/// Set by whichever end-of-round coroutine first reaches its credit step. The round's score is
	/// then added to the total once, even though Update starts a new coroutine every frame in Modes
	/// 1 and 3.
	/// </summary>
	private bool callOnce;
	// Sets the ad flag once on the first pause, apart from callOnce so pausing leaves the earnings.
	private bool pauseAdOnce;
	private void Start () {
		// Held at 0 until PlayButton sets it to 1.
		Time.timeScale = 0;
		callOnce = false;
		game = (GameManager) FindObjectOfType (typeof(GameManager));
		play = (PlayerController) FindObjectOfType (typeof(PlayerController));
		// Start needs a PlayerController in the scene; OnGUI looks it up again when the reference
		// becomes null or destroyed.
		weapon = play.GetComponent<WeaponController>();

		gameOver.SetActive (false);
		missionComplete.SetActive (false);
		Paused.SetActive (false);
		gamePlay.SetActive (true);
	}

	
	
	/// <summary>
	/// Unity may call OnGUI more than once per frame, so these checks run at least as often as
	/// Update.
	/// </summary>
	public void OnGUI () {
		
		Screen.lockCursor = false;
		PlaneSelectedInGamePlay ();
		MissionCompleted ();
		// This check runs after MissionCompleted. When the out-of-bounds timer reaches 0 in the
		// same pass, game over overrides mission complete.
		if (Timer_csharp.seconds <= 0) {
			Mode = 1;
		}

		switch (Mode) {
		case 0:
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Mode = 2;
			}
			
			if (play) {
				play.Active = true;
				
				// An empty magazine during a reload shows progress. For example, ReloadingProcess
				// 0.25 gives floor(0.75 * 100), so the text reads Reloading75%.
				if (weapon.WeaponLists [weapon.CurrentWeapon].Ammo <= 0
				    && weapon.WeaponLists [weapon.CurrentWeapon].ReloadingProcess > 0) {
					if (!weapon.WeaponLists [weapon.CurrentWeapon].InfinityAmmo) {
						str_bullets = "Reloading" + Mathf.Floor ((1 - weapon.WeaponLists [weapon.CurrentWeapon].ReloadingProcess) * 100.0f) + "%";
					}
				} else {
					if (!weapon.WeaponLists [weapon.CurrentWeapon].InfinityAmmo) {
						str_bullets = weapon.WeaponLists [weapon.CurrentWeapon].Ammo.ToString ();
					}
				}
			} else {
				// Unity's bool test fails for a null or destroyed player, so the HUD picks up the
				// current one here.
				play = (PlayerController)FindObjectOfType (typeof(PlayerController));
				weapon = play.GetComponent<WeaponController>();
			}
			break;
			
		case 1:
			if (play) {
				play.Active = false;			
			}
			break;
			
		case 2:
			if (play) {
				play.Active = false;
				
			}
			// The scale is forced to 0 on every pass, which is why PausedButton can set it to 1
			// before switching here.
			Time.timeScale = 0;
			if (!pauseAdOnce) {
			PlayerPrefs.SetInt ("GameOverAd",1);
				pauseAdOnce = true;
			}
			break;
		}
		
		
		
	}

	private void Update () {
		switch (Mode) {
		case 0:
			if(GamePlayUIButtonManager.startGamePlay){
				// Only level indices 5 and up use the USS_Wasp goal, so the tag search is skipped
				// on other levels.
				if (PlayerPrefs.GetInt ("SelectLevel") >= 5) {
					USS_Wasp = GameObject.FindGameObjectsWithTag ("USS_Wasp").Length;
				}

				gameOver.SetActive (false);
				missionComplete.SetActive (false);
				Paused.SetActive (false);
				gamePlay.SetActive (true);

				image_weapon.GetComponent<Image> ().sprite = weapon_Icons [weapon.CurrentWeapon];

				lbl_kills.GetComponent<Text> ().text = "enemies : " + game.Killed.ToString ();
				lbl_score.GetComponent<Text> ().text = "Score :" + game.Score.ToString ();
				
				// A negative count is clamped to 0, and the label keeps its old text for that
				// frame.
				if (Envoriment_Enable.counterObject >= 0) {
					lbl_base.GetComponent<Text> ().text = "BAse :" + Envoriment_Enable.counterObject;
				} else {
					Envoriment_Enable.counterObject = 0;
				}
				lbl_playerArmor.GetComponent<Text> ().text = "ARMOR " + play.GetComponent<DamageManager>().HP;
				lbl_noOfBullets.GetComponent<Text> ().text = str_bullets;
				play.GetComponent<RadarSystem>().enabled = true;
				if (Boundaries_Script.outOfBoundary) {
					lbl_outofBoundary.SetActive (true);
				} else {
					lbl_outofBoundary.SetActive (false);
				}
			}
			break;
			
		case 1:
			lbl_outofBoundary.SetActive (false);

			// A new coroutine starts every frame while in Mode 1; callOnce limits the score credit
			// to one.
			StartCoroutine(waitForGameOver());
			break;
		case 2:
			Debug.Log ("Pause");
			lbl_outofBoundary.SetActive (false);
			endGamePlay.SetActive (false);
			gameOver.SetActive (false);
			missionComplete.SetActive (false);
			Paused.SetActive (true);
			gamePlay.SetActive (false);
			play.GetComponent<RadarSystem>().enabled = false;
			
			break;
		case 3:

			Debug.Log ("MissionComplete");
			lbl_outofBoundary.SetActive (false);
			StartCoroutine(waitForMissionComplete());
			break;
		}
	}
	#region PlaneSelected
	private void PlaneSelectedInGamePlay () {
		// Pause switches at once. Mode 2 sets the time scale to 0, so a WaitForSeconds delay would
		// not elapse.
		if (Mode == 2) {
		
			endGamePlay.SetActive (true);
			if (PlayerPrefs.GetInt ("Plane_Selected") == 1) {
				planes [0].SetActive (true);
				planes [1].SetActive (false);
				planes [2].SetActive (false);
			} else if (PlayerPrefs.GetInt ("Plane_Selected") == 2) {
				planes [0].SetActive (false);
				planes [1].SetActive (true);
				planes [2].SetActive (false);
			} else if (PlayerPrefs.GetInt ("Plane_Selected") == 3) {
				planes [0].SetActive (false);
				planes [1].SetActive (false);
				planes [2].SetActive (true);
			}
		}
		if (Mode == 0) {
			endGamePlay.SetActive (false);
		} else if (Mode != 2) {
			// Modes 1 and 3 show the plane after a one-second delay, with a new coroutine started
			// on each pass.
			StartCoroutine(waitForBarApear());
		}
	}
	#endregion

	#region IEnumeratorManepulateForText

	IEnumerator waitForGameOver(){
		yield return new WaitForSeconds (1f);

		gameOver.SetActive (true);
		missionComplete.SetActive (false);
		Paused.SetActive (false);
		endGamePlay.SetActive (false);
		gamePlay.SetActive (false);
		if (play) {
			play.GetComponent<RadarSystem> ().enabled = false;		
		}
		// The label is written from the stored total before the credit below. The first coroutine
		// therefore shows the old total, and later ones show the new total.
		lbl_gameOverEaring.GetComponent<Text> ().text = "eArning :" + PlayerPrefs.GetInt("Score");
		if (!callOnce) {
			callOnce = true;
			// The game-over credit is the round's score only, with no level bonus.
			PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + game.Score);
			lbl_missionCompleteEaring.GetComponent<Text> ().text = "eArning :" + PlayerPrefs.GetInt("Score");
			yield return new WaitForSeconds (0.5f);
			PlayerPrefs.SetInt ("GameOverAd",1);
		}
	}

	IEnumerator waitForMissionComplete(){
		yield return new WaitForSeconds (0.5f);
		PlayerPrefs.SetInt ("GameOverAd",1);
		GameManager gamemanger = (GameManager) FindObjectOfType (typeof(GameManager));
		gamemanger.MissionComplete();
		gameOver.SetActive (false);
		missionComplete.SetActive (true);
		Paused.SetActive (false);
		gamePlay.SetActive (false);
		if (play) {
			play.GetComponent<RadarSystem> ().enabled = false;	
		}
		if (!callOnce) {
			callOnce = true;
			// The round's score is added first, then a fixed bonus by level index: 500, 1500,
			// 2000, 2500, 2750, 3000, 3500 and 4000 for indices 0-7. For example, a total of 1000
			// and a round score of 300 at index 2 gives 1000 + 300 + 2000 = 3300.
			PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + game.Score);

			if (PlayerPrefs.GetInt ("SelectLevel") == 0) {
				PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 500);
			} else if (PlayerPrefs.GetInt ("SelectLevel") == 1) {
				PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 1500);
			} else if (PlayerPrefs.GetInt ("SelectLevel") == 2) {
				PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 2000);
			} else if (PlayerPrefs.GetInt ("SelectLevel") == 3) {
				PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 2500);
			} else if (PlayerPrefs.GetInt ("SelectLevel") == 4) {
				PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 2750);
			} else if (PlayerPrefs.GetInt ("SelectLevel") == 5) {
				PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 3000);
			} else if (PlayerPrefs.GetInt ("SelectLevel") == 6) {
				PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 3500);
			} else if (PlayerPrefs.GetInt ("SelectLevel") == 7) {
				PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 4000);
			}
			lbl_missionCompleteEaring.GetComponent<Text> ().text = "eArning :" + PlayerPrefs.GetInt("Score");
			yield return new WaitForSeconds (0.1f);

		}
		// Freezes the scene once the result is shown. Coroutines started after this wait on scaled
		// time and do not reach this point.
		Time.timeScale = 0;
	}

	IEnumerator waitForBarApear(){
		yield return new WaitForSeconds (1f);

		if (PlayerPrefs.GetInt ("Plane_Selected") == 1) {
			planes [0].SetActive (true);
			planes [1].SetActive (false);
			planes [2].SetActive (false);
		} else if (PlayerPrefs.GetInt ("Plane_Selected") == 2) {
			planes [0].SetActive (false);
			planes [1].SetActive (true);
			planes [2].SetActive (false);
		} else if (PlayerPrefs.GetInt ("Plane_Selected") == 3) {
			planes [0].SetActive (false);
			planes [1].SetActive (false);
			planes [2].SetActive (true);
		}
	}


	#endregion
	/// <summary>
	/// Called from OnGUI on each pass. Every goal also needs Envoriment_Enable.counterObject at 0
	/// or below, and from index 2 on that counter is then reset to 0.
	/// </summary>
	private void MissionCompleted() {
		if (PlayerPrefs.GetInt ("SelectLevel") == 0) {
			// Indices 0 and 1 need exactly 1 kill, index 2 exactly 2, and indices 3 and 4 exactly
			// 3, so a kill count past the target never matches.
			if (game.Killed == 1 && Envoriment_Enable.counterObject <= 0) {
				Mode = 3;
			}
		}else if (PlayerPrefs.GetInt ("SelectLevel") == 1) {
			if (game.Killed == 1 && Envoriment_Enable.counterObject <= 0) {
				Mode = 3;
			}
		}else if (PlayerPrefs.GetInt ("SelectLevel") == 2) {
			if (game.Killed == 2 && Envoriment_Enable.counterObject <= 0) {
				Mode = 3;
				Envoriment_Enable.counterObject = 0;
			}

		}else if (PlayerPrefs.GetInt ("SelectLevel") == 3) {
			if (game.Killed == 3 && Envoriment_Enable.counterObject <= 0) {
				Mode = 3;
				Envoriment_Enable.counterObject = 0;
			}

		}else if (PlayerPrefs.GetInt ("SelectLevel") == 4) {
			if (game.Killed == 3 && Envoriment_Enable.counterObject <= 0) {
				Mode = 3;
				Envoriment_Enable.counterObject = 0;
			}
			
		}else if (PlayerPrefs.GetInt ("SelectLevel") == 5) {
			// From index 5 on, the goal needs no USS_Wasp object left. Index 5 also needs at least
			// 1 kill, index 6 needs none, and index 7 needs at least 3.
			if (USS_Wasp == 0 && game.Killed >= 1 && Envoriment_Enable.counterObject <= 0) {
				Mode = 3;
				Envoriment_Enable.counterObject = 0;
			}
		}else if (PlayerPrefs.GetInt ("SelectLevel") == 6) {
			if ( USS_Wasp == 0 && Envoriment_Enable.counterObject <= 0) {
				Mode = 3;
				Envoriment_Enable.counterObject = 0;
			}
		}else if (PlayerPrefs.GetInt ("SelectLevel") == 7) {
			if ( USS_Wasp == 0 && game.Killed >= 3 && Envoriment_Enable.counterObject <= 0) {
				Mode = 3;
				Envoriment_Enable.counterObject = 0;
			}
		}
	}



}
