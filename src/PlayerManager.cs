/*
 * Tracks the player's health and ammo and draws the on-screen HUD for them. GotHit takes damage
 * from colliders tagged Terrorist_Bullet, calls GameOver when health reaches zero, plays hit
 * sounds and starts a full-screen hurt overlay that Update then fades out. Each frame, Update also
 * latches the empty flags of two guns found by tag in Awake, eases the health bar width toward the
 * current health, and copies the current gun's ammo for display. OnGUI draws the HUD only while
 * the game is not paused, cleared or over.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PlayerManager : MonoBehaviour {
	
	public int playerHealth = 100;
	public int terroristBulletDamage = 5; 
	public Texture2D healthTex;
	public Texture2D criticalHealthTex;
	public Texture2D textureBG;
	public Texture2D hurtTex;
	public Texture2D plus;
	public GUISkin gamePlaySkin;
	public AudioClip bulletHitFX;
	public AudioClip lowHealthFX;
	
	float hurtTexAlpha;
	float healthTexWidth;
	int ammo;
	bool hurt = false;
	Color hurtTexColor;
	Color originalColor;
	
	[HideInInspector]
	public bool m24_Gun_Empty;
	[HideInInspector]
	public bool m24_Semi_Empty;
	
	Gun m24_Gun;
	Gun m24_Semi;
	
	void Start () {
	
		// Any starting health above 100 or below 25 is reset to 100.
		if((playerHealth > 100) || (playerHealth < 25))
			playerHealth = 100;
		healthTexWidth = 1.00f;
		m24_Gun_Empty = false;
		m24_Semi_Empty = false;
		hurt = false;
		GetComponent<AudioSource>().volume = 1.00f;
		// Alpha starts above 1, so the fade in HurtTexAlphaAdjust takes longer to reach low
		// values.
		hurtTexAlpha = 1.50f;
		gamePlaySkin.label.fontSize = Screen.width * 1/50;
		gamePlaySkin.customStyles[5].fontSize = Screen.width * 1/75;
		hurtTexColor = new Color(1.00f,1.00f,1.00f,hurtTexAlpha);
		originalColor = new Color(1.00f,1.00f,1.00f,1.00f);
	}
	
	/// <summary>
	/// Awake runs before Start and Update, so both Gun references are set before Update reads them.
	/// If a tagged object is missing, FindGameObjectWithTag returns null and GetComponent throws.
	/// </summary>
	void Awake(){
		m24_Gun = GameObject.FindGameObjectWithTag("M24_Gun").GetComponent<Gun>();
		m24_Semi = GameObject.FindGameObjectWithTag("M24_Semi").GetComponent<Gun>();
	}

	void Update() {
		// These flags are only ever set to true here, so once a gun reports empty it stays marked.
		if(m24_Gun.empty){
			m24_Gun_Empty = true;
		}
		if(m24_Semi.empty){
			m24_Semi_Empty = true;
		}
		// Closes 10% of the remaining gap each frame. For example, a width of 1.0 with health 95
		// becomes 0.995.
		healthTexWidth = Mathf.Lerp(healthTexWidth, playerHealth/100.0f, 0.1f);
		if(hurt)
			HurtTexAlphaAdjust();
		
		
		ammo = gameObject.GetComponent<GunHanddle>().CurrentGun.ammo;
	}
	
	/// <summary>
	/// Health is clamped at 0 so the equality check in GotHit can fire.
	/// </summary>
	void HealthAdjust(int damage){
		playerHealth -=  damage;
		if(playerHealth < 0)
			playerHealth = 0;
	}
	
	public void GotHit(Collider bullet){
		
		
		switch(bullet.tag){
			
		case "Terrorist_Bullet":
				HealthAdjust(terroristBulletDamage);
				// The static gameOver check keeps later hits at zero health from calling GameOver
				// again.
				if(playerHealth == 0 && !GameManager.gameOver)
					FindObjectOfType<GameManager>().GameOver();
				break;
		default:
			break;
		}
		
		//gotHitSound
		if(bulletHitFX)
			GetComponent<AudioSource>().PlayOneShot(bulletHitFX);
		//lowhealthsound
		if(lowHealthFX){
			// This clip starts on any hit, not only at low health, whenever the source is not
			// already playing.
			if(!GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().clip = lowHealthFX;
				GetComponent<AudioSource>().Play();
			}
		}
		
		hurtTexAlpha = 1.50f;
		hurt = true;
		
		
	}
	
	void HurtTexAlphaAdjust(){
		
		// Gives an exponential decay. At 60 fps, each frame removes about 2.5% of the alpha until
		// it drops to 0.03.
		hurtTexAlpha = Mathf.Lerp(hurtTexAlpha, 0.00f, (Time.deltaTime * 1.50f));
		hurtTexColor = new Color(1.00f,1.00f,1.00f,hurtTexAlpha);
		if(hurtTexAlpha <= 0.03f){
			hurt = false;
		}
		
	}
	
	void OnGUI() {
		
		GUI.skin = gamePlaySkin;
		
		
		if(!GameManager.pause && !GameManager.levelClear && !GameManager.gameOver){
			GUI.Label (new Rect (Screen.width * 0.513f, Screen.height * 0.052f, Screen.width * 0.1f, Screen.height *0.1f), ("" + playerHealth) , gamePlaySkin.customStyles[5]);
			
			GUI.DrawTexture(new Rect((Screen.width * 0.300f) - (Screen.width *0.005f), (Screen.height * 0.015f)- (Screen.height * 0.005f), Screen.width * 0.5f, Screen.height *0.075f),textureBG);
			GUI.DrawTexture(new Rect((Screen.width * 0.302f) - (Screen.width *0.005f), (Screen.height * 0.0275f)- (Screen.height * 0.015f), Screen.width * 0.04f, Screen.height *0.07f),plus);
		}
		// Health above 30 uses the normal texture and 1 to 30 uses the critical one. At 0, no bar
		// is drawn.
		if (playerHealth > 30 && !GameManager.pause  && !GameManager.levelClear && !GameManager.gameOver){
			GUI.DrawTexture(new Rect(Screen.width * 0.349f,Screen.height * 0.055f, (Screen.width * 0.158f) * healthTexWidth, Screen.height * 0.02f),healthTex);
		}else if(playerHealth <= 30 && playerHealth > 0 && !GameManager.pause && !GameManager.levelClear && !GameManager.gameOver){
			GUI.DrawTexture(new Rect(Screen.width * 0.349f,Screen.height * 0.055f, (Screen.width * 0.158f) * healthTexWidth, Screen.height * 0.02f),criticalHealthTex);
			
		}
		
		if(gamePlaySkin != null && !GameManager.pause && !GameManager.levelClear && !GameManager.gameOver){
			GUI.Label (new Rect (Screen.width * 0.906f, Screen.height * 0.26f, Screen.width * 0.3f, Screen.height *0.2f), "" + ammo, gamePlaySkin.label);
		}
		
		// The GUI colour is restored afterwards so later GUI draws aren't tinted.
		if(hurtTex && hurt){
			GUI.color = hurtTexColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),hurtTex);
			GUI.color = originalColor;
		}
		
	}
}
