/*
 * Counts down while the player is out of bounds and resets when they are back in; GameUI ends the
 * round when seconds reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Timer_csharp : MonoBehaviour {

	float centiseconds;
	public AudioClip tiktikSound;
	bool ticTic;
	public static float seconds = 10;
	void Update () {
	
		if (Boundaries_Script.outOfBoundary) {
			 // Each time the centisecond counter runs out, seconds drops by one and the counter
			 // refills to 100. Leaving bounds therefore drops 10 to 9 at once and reaches 0 about
			 // 9 scaled seconds later.
			 if(centiseconds <= 0){
				if (seconds <= 0) {
				} else if (seconds >= 0) {
					seconds--;
				} 
				centiseconds = 100;
			} 
			centiseconds -= Time.deltaTime * 100;
		} else {
			seconds = 10;
			centiseconds = 0;

		}
		if (seconds <= 100 && ticTic == false) {
			ticTic = true;
			StartCoroutine(TimeTicToc());
		}
		
	}
	IEnumerator TimeTicToc(){
		yield return new WaitForSeconds(1f);
		ticTic = false;
	}


}
