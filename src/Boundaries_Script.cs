using UnityEngine;

/// <summary>
/// True while the player is outside the play area; Timer_csharp counts down while it holds.
/// </summary>
public class Boundaries_Script : MonoBehaviour {

	public static bool outOfBoundary;

}
