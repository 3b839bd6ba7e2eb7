using UnityEngine;

/// <summary>
/// One of the player's guns: while it is in hand and input is free, a mouse press uses a round,
/// casts a ray along the barrel and sends a bullet that shows the hit when it gets there.
/// </summary>
public class Gun : MonoBehaviour
{
	public int ammo;
	public GameObject bullet;
	public float bulletSpeed = 100f;
	/// <summary>
	/// Set once the last round is used; PlayerManager latches it.
	/// </summary>
	[HideInInspector]
	public bool empty;
	
	void Update ()
	{
		// Every screen, and the info box, blocks input, so no shot is fired behind them.
		if (!Input.GetMouseButtonDown(0) || transform.root.GetComponent<FPSInputController>().blockInput)
			return;
		if (transform.root.GetComponent<GunHanddle>().CurrentGun != this || ammo <= 0)
			return;
		
		ammo--;
		if (ammo == 0)
			empty = true;
		
		RaycastHit hit;
		bool rayCast = Physics.Raycast(transform.position, transform.forward, out hit);
		GameObject spawnedBullet = Instantiate(bullet, transform.position, transform.rotation);
		spawnedBullet.GetComponent<Rigidbody>().velocity = transform.forward * bulletSpeed;
		// The bullet spawns the hit effect once it has flown as far as the ray's hit.
		spawnedBullet.GetComponent<PlayerBullet>().SetDistance(hit, rayCast);
		Destroy(spawnedBullet, 3f);
	}
}
