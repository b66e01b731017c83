using UnityEngine;

/// <summary>
/// Tutorial steps of the mission; GamePlayUIButtonManager clears both when a mission starts and sets
/// them as the player changes camera, then weapon.
/// </summary>
public class AnimatorControllerScript : MonoBehaviour {

	public static bool tutorailChangeWeapon;
	public static bool tutorailChangeCAm;

}
