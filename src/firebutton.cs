/*
 * Handles the player's weapon input. checkhit fires one round through the centre of the view and
 * launches a pushed muzzle trail, or reloads the 70-round magazine once it is empty. playhitanim
 * switches to a gun-hit animation with the gun's BoxCollider turned on. Start resets the shared
 * static flags and counters, so every scene load begins from the same state.
 */
using UnityEngine;

public class firebutton : MonoBehaviour {
	
private RaycastHit hit;
private Ray ray;
public GameObject gunpos;

public Texture FireTexture;
public Texture gunhitTexture;
public GUISkin fireb;

private GameObject bloodEffect;
public GameObject prefebBlood;

public GameObject muzzleFlash;
private GameObject muzzleEffect;

public AudioClip FireSound;
public AudioClip bullethitboxSound;
public AudioClip playerhitenemy;
public AudioClip bullethitstoneSound;
public AudioClip bullethitmetalSound;
public AudioClip ReloadSound;

//===============Custome  Code======================
 int enemyLife = 2;
//===============Custome  Code======================

private Rect rectgunhit;
private Rect rect;
public int a=1;

public Camera cam;

//Concrete
public GameObject prefabConcrete;
private GameObject concreteEffect;

public GameObject prefabdust;
private GameObject dustEffect;

//wood
public GameObject prefabwood;
private GameObject woodEffect;

//metal
public GameObject prefabMetal;
private GameObject metalEffect;

//smoke
public GameObject prefabsmoke;
private GameObject smokeEffect;

Touch touch;
public Transform player;
public static int ammo;

private GameObject explosioneffect;
public GameObject prefebexplosion;


public AnimationClip death_belt;
public AnimationClip death_back;

public AnimationClip gunhitanim;

public static bool checkhitmul = true;
public static bool gunhitmul = true; 
public static bool showFirebutton;
public static bool showgunhitbutton;
public GameObject guncollider;
public static int bullethitvehicle = 0;

private bool once = false;
private GameObject trailmuzzleflash;
public GameObject muzzletrail;

public static float t;
public GameObject trailpos;
private bool timebool = false;

	// Use this for initialization
	void Start () {
	ammo = 70;
		once = false;
		checkhitmul = true;
		gunhitmul = true;
		showFirebutton = false;
		showgunhitbutton = false;
		animationplayed = false;
		bullethitvehicle = 0;
		t = Time.time;
		timebool = false;
		// Font size scales with screen width, so a 1280-pixel-wide screen gives 25.
		fireb.customStyles[2].fontSize = (int)(Screen.width * 0.02f);
		player.animation["Standing_Fire_One_Shot"].layer = 1;
		
	}
	
	void falsemuzzleeffect(){
		muzzleFlash.SetActive(false);
	}
	
public static bool animationplayed = false; 

/// <summary>
/// Turns on the BoxCollider of guncollider, then plays gunhitanim on layer 2 with StopAll, which
/// cuts off any firing or reload animation.
/// </summary>
public void playhitanim(){
	animationplayed = true;
	guncollider.GetComponent<BoxCollider>().enabled = true;
	player.animation[gunhitanim.name].layer = 2;
	player.animation.Play(gunhitanim.name, PlayMode.StopAll);
}
	
public void checkhit(){

  checkhitmul = false;	
  once = false;
  
if (GameManager.currentHealth > 0 && !GameManager.isGameOver){
	 if(ammo>0){
		 // No shot is fired while the reload animation plays, and the press is dropped rather than
		 // queued.
		 if(!player.animation.IsPlaying("Reload_")){
			player.animation.Play("Standing_Fire_One_Shot", PlayMode.StopAll);
			ammo--;
			AudioSource.PlayClipAtPoint(FireSound, cam.transform.position);
		// The ray starts at the main camera and passes through the middle of the view, not through
		// the gun.
		ray = Camera.main.ViewportPointToRay (new Vector3(0.5f,0.5f,0));
		
		t = Time.time;
		trailmuzzleflash = Instantiate(muzzletrail, trailpos.transform.position,trailpos.transform.rotation) as GameObject;
		// The raycast only fills hit here. The trail gets the same push of 3000 along the ray in
		// either branch.
		if(Physics.Raycast(ray, out hit, 200.0f)){
			trailmuzzleflash.rigidbody.AddForce(ray.direction * 3000);
		}	
		else{
			trailmuzzleflash.rigidbody.AddForce(ray.direction * 3000);
		  }
		}
		
	}
    else{
		// This branch runs when ammo is 0, so after 70 shots the next press reloads instead of
		// firing.
		Reload();
		}
 	}

}

/// <summary>
/// Refills to 70 at once while Reload_ plays on layer 3, and checkhit refuses to fire until that
/// clip ends.
/// </summary>
private void  Reload(){
	ammo = 70;
  if(muzzleFlash){
	muzzleFlash.SetActive(false); 
	}
	player.animation["Reload_"].layer = 3;
	player.animation.Play("Reload_", PlayMode.StopAll);
	audio.PlayOneShot(ReloadSound);
}


private void Shoot(){
  if(!player.animation.IsPlaying("Reload_")){						
	ammo --;
	
	checkhitmul = false;
}
}


}
