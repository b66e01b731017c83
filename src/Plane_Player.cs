using UnityEngine;

/// <summary>
/// The only job of this component is to make the object carry a PlayerManager.
/// </summary>
[RequireComponent(typeof(PlayerManager))]    
public class Plane_Player:MonoBehaviour{
	void Start () {
	
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



}
