/*
 * Shows the plane picked earlier: Plane_Selected 1, 2 or 3 activates Planes[0], [1] or [2] and
 * hides the other two.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay_SelectedPlane : MonoBehaviour {
    public GameObject[] Planes;
	
	private void Start () {

		// Any other value, including 0 for an unset key, leaves all three as placed in the scene;
		// the array needs at least three entries.
		if (PlayerPrefs.GetInt ("Plane_Selected") == 1) {
			Planes [0].SetActive (true);
			Planes [1].SetActive (false);
			Planes [2].SetActive (false);
		} else if (PlayerPrefs.GetInt ("Plane_Selected") == 2) {
			Planes [0].SetActive (false);
			Planes [1].SetActive (true);
			Planes [2].SetActive (false);
		} else if (PlayerPrefs.GetInt ("Plane_Selected") == 3) {
			Planes [0].SetActive (false);
			Planes [1].SetActive (false);
			Planes [2].SetActive (true);
		}
	
	}

}
