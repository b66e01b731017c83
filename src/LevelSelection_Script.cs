/*
 * Drives the level selection screen. Update polls the Level2 to Level8 unlock keys every frame and
 * swaps each locked button for its unlocked one, so unlocks written elsewhere show without a
 * reload. Each Level_Selection method stores the zero-based index in SelectLevel, starts the busy
 * spinner and loads the matching scene; gameplay reads that index for its goals and bonuses.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class LevelSelection_Script: MonoBehaviour {
	public GameObject[] UnLockedButton;
	public GameObject[] LockedButton;
	public GameObject[] Mission_DialogBox;

	void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
		LevelHandler ();
	}

	void LevelHandler(){
		// UnLockedButton[i] and LockedButton[i] belong to key Level{i+2}; the first level has no
		// pair. This code only switches a pair to unlocked, never back to locked.
		if (PlayerPrefs.GetInt ("Level2") == 1) {
			UnLockedButton [0].SetActive (true);
			LockedButton [0].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level3") == 1) {
			UnLockedButton [1].SetActive (true);
			LockedButton [1].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level4") == 1) {
			UnLockedButton [2].SetActive (true);
			LockedButton [2].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level5") == 1) {
			UnLockedButton [3].SetActive (true);
			LockedButton [3].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level6") == 1) {
			UnLockedButton [4].SetActive (true);
			LockedButton [4].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level7") == 1) {
			UnLockedButton [5].SetActive (true);
			LockedButton [5].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level8") == 1) {
			UnLockedButton [6].SetActive (true);
			LockedButton [6].SetActive (false);
		}
	
	}
	//----------------------------- Level Selection with turns --------------------------//
	public void Level_Selection1 () 
	{
			// The stored index is one less than the scene number: Fighter1 is 0 and Fighter8 is 7.
			PlayerPrefs.SetInt ("SelectLevel",0);
			Loaderr ();
			Application.LoadLevel ("Fighter1");
	}

	private void Loaderr(){
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.InversedLarge);
		Handheld.StartActivityIndicator();
	}
	public void Level_Selection2 () {
			PlayerPrefs.SetInt ("SelectLevel",1);
			Loaderr ();
			Application.LoadLevel ("Fighter2");
	}
	public void Level_Selection3 () {
			PlayerPrefs.SetInt ("SelectLevel",2);
			Loaderr ();
			Application.LoadLevel ("Fighter3");
	}
	public void Level_Selection4 () {
			PlayerPrefs.SetInt ("SelectLevel",3);
			Loaderr ();
			Application.LoadLevel ("Fighter4");
	}
	public void Level_Selection5 () {
			PlayerPrefs.SetInt ("SelectLevel",4);
			Loaderr ();
			Application.LoadLevel ("Fighter5");
	}
	public void Level_Selection6 () {
			PlayerPrefs.SetInt ("SelectLevel",5);
			Loaderr ();
			Application.LoadLevel ("Fighter6");
	}
	public void Level_Selection7 () {
			PlayerPrefs.SetInt ("SelectLevel",6);
			Loaderr ();
			Application.LoadLevel ("Fighter7");
	}
	public void Level_Selection8 () {
			PlayerPrefs.SetInt ("SelectLevel",7);
			Loaderr ();
			Application.LoadLevel ("Fighter8");
	}
	
	public void Back () {
			Loaderr ();
			Application.LoadLevel ("Mainmenu");
			// Still written, because the scene switch happens after this call returns.
			PlayerPrefs.SetInt ("startappsad",1);
	}
	//------------------- Locking Unlocking -----------------------//
	void Level_Locked_UnLocked () {
		// Sets all seven keys from Level2 through Level8, the same keys LevelHandler reads.
		for (int i = 2; i<= 8; i++) {
			PlayerPrefs.SetInt ("Level" + i,1);
		}		
	}

}
