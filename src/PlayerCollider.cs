using UnityEngine;

public class PlayerCollider : MonoBehaviour {
	
	public PlayerManager playerManager;
	// Use this for initialization
	void Start () {
		// This lookup on the root object replaces any PlayerManager assigned in the Inspector.
		playerManager = gameObject.transform.root.GetComponent<PlayerManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only Terrorist_Bullet triggers reach PlayerManager.
	/// </summary>
	void OnTriggerEnter(Collider other){
		//if other collider tag == Terrorist_Bullet
		switch(other.tag){
			
		case "Terrorist_Bullet":
				playerManager.GotHit(other);
				break;
		default:
			break;
		}
	
	}
}
