using UnityEngine;

/// <summary>
/// Disabled by MarineTroopHitDownToRun at Start and enabled by PlayerBullet when a bullet reaches
/// this enemy: takes the enemy down, and clears the level once no enemy is left standing.
/// </summary>
public class ActivationCodeHitDown : MonoBehaviour
{
	public AnimationClip hitDownAnim;
	
	private bool hitDown;
	
	void Update ()
	{
		if (hitDown)
			return;
		hitDown = true;
		
		MarineTroopHitDownToRun enemy = GetComponent<MarineTroopHitDownToRun>();
		// A disabled enemy neither moves nor fires.
		enemy.enabled = false;
		enemy.model.GetComponent<Animation>().Play(hitDownAnim.name, PlayMode.StopAll);
		
		foreach (MarineTroopHitDownToRun other in FindObjectsOfType<MarineTroopHitDownToRun>())
		{
			if (other.enabled)
				return;
		}
		FindObjectOfType<GameManager>().LevelClear();
	}
}
