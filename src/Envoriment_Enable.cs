using UnityEngine;

/// <summary>
/// Sits on each base; counterObject is the number of bases still standing, which GameUI shows and
/// checks for mission complete.
/// </summary>
public class Envoriment_Enable : MonoBehaviour {

	public static int counterObject;

	private void OnEnable () {
		counterObject++;
	}

	private void OnDisable () {
		counterObject--;
	}
}
