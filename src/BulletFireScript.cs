using UnityEngine;

/// <summary>
/// The enemy's gun: MarineTroopHitDownToRun calls BulletFire on each shot.
/// </summary>
public class BulletFireScript : MonoBehaviour
{
	public GameObject bullet;
	public Transform bulletPos;
	public float bulletSpeed = 40f;
	
	/// <summary>
	/// Sends one bullet from bulletPos straight at the player, whose collider takes the hit.
	/// </summary>
	public void BulletFire()
	{
		Transform player = GetComponent<MarineTroopHitDownToRun>().player;
		GameObject spawnedBullet = Instantiate(bullet, bulletPos.position, bulletPos.rotation);
		spawnedBullet.GetComponent<Rigidbody>().velocity = (player.position - bulletPos.position).normalized * bulletSpeed;
		Destroy(spawnedBullet, 3f);
	}
}
