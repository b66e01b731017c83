// Small working replacements for the flight kit's classes that the scripts in src/ use, written
// from their callers: weapons, cameras, damage, radar, the player's and the enemies' controllers
// and the mission's score.
using System;
using UnityEngine;

/// <summary>One weapon of a plane: its ammo, and how much of the reload is still to run (1 to 0).</summary>
[Serializable]
public class Weapon
{
    public int Ammo;
    public float ReloadingProcess;
    public bool InfinityAmmo;
}

public class WeaponController : MonoBehaviour
{
    public Weapon[] WeaponLists;
    public int CurrentWeapon;

    public void SwitchWeapon() => CurrentWeapon = (CurrentWeapon + 1) % WeaponLists.Length;
}

public class FlightSystem : MonoBehaviour
{
    public WeaponController WeaponControl => GetComponent<WeaponController>();
}

public class FlightView : MonoBehaviour
{
    public GameObject[] Cameras;
    int current;

    public void SwitchCameras()
    {
        current = (current + 1) % Cameras.Length;
        for (int i = 0; i < Cameras.Length; i++) Cameras[i].SetActive(i == current);
    }
}

public class DamageManager : MonoBehaviour
{
    public int HP = 100;
}

public class RadarSystem : MonoBehaviour { }

public class PlayerController : MonoBehaviour
{
    public bool Active = true;
}

public class PlayerManager : MonoBehaviour { }

public class AIController : MonoBehaviour { }

public class GameManager : MonoBehaviour
{
    public int Killed;
    public int Score;

    /// <summary>Ends play on the kit's side: the player no longer flies.</summary>
    public void MissionComplete()
    {
        var player = (PlayerController)FindObjectOfType(typeof(PlayerController));
        if (player) player.Active = false;
    }
}
