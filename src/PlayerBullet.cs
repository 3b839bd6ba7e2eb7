using UnityEngine;

public class PlayerBullet : MonoBehaviour {
	
	public GameObject headHit;
	public GameObject otherHit;
	Vector3 initialPos;
	Vector3 currentPos;
	RaycastHit target;
	float distanceCovered;
	bool targetHit;
	bool castHit;
	// Use this for initialization
	
	void Start(){
		initialPos = transform.position;
		currentPos = transform.position;
		distanceCovered = 0.00f;
		targetHit = false;
		
	}
	
	
	// Update is called once per frame
	void Update () {
		//check distance covered
		currentPos = transform.position;
		distanceCovered = Vector3.Distance(currentPos,initialPos);
		if(castHit){
			//check for raycast target hit
			//if object is head, spawn head blood else normal blood
			if(target.transform.root.tag == "Enemy"){
				// The effect spawns only once the bullet has travelled as far as the raycast hit
				// distance, so the blood appears when the bullet reaches the enemy.
				if(distanceCovered >= target.distance){
					//spawn hit object
					if(!targetHit){
						if(target.collider.tag == "Head"){
							GameObject hitParticle = Instantiate(headHit,transform.position,transform.rotation);				
							Destroy(hitParticle,2.00f);
						}
						else{
							GameObject hitParticle = Instantiate(otherHit,transform.position,transform.rotation);				
							Destroy(hitParticle,2.00f);
						}
						target.transform.root.GetComponent<ActivationCodeHitDown>().enabled = true;
						targetHit = true;
					}
					// Clearing castHit stops later frames from rechecking this hit, and targetHit
					// blocks a second spawn.
					castHit = false;
				}
				
			}else
				return;
			
			
		}
		
	}
	
	/// <summary>
	/// If rayCast is false, Update never spawns any effect.
	/// </summary>
	public void SetDistance(RaycastHit hit, bool rayCast){
		
		target = hit;
		castHit = rayCast;
	}
}
