using UnityEngine;

/// <summary>
/// Holds the gun now in the player's hand; PlayerManager shows its ammo.
/// </summary>
public class GunHanddle : MonoBehaviour
{
	public Gun CurrentGun;
}
