/*
 * Turns a thrown grenade's collision into target destruction and enemy activation. Start caches
 * the tagged vehicles, ammunition stores, enemies and the two red arrow markers once.
 * OnCollisionEnter reacts only to objects tagged grenadehitpoint and branches on the hit object's
 * name. A vehicle hit spawns explosions, removes the vehicles, sets the shared enemyactivate flag
 * and schedules enableEnemySetsScriptsNow. An ammunition store hit spawns explosions and removes
 * the stores.
 */
using UnityEngine;

public class destroyGranadenew : MonoBehaviour {

	private GameObject explosionEffect1;
	private GameObject explosionEffect2;
	public GameObject prefabexplosion;
	public AudioClip grenadeSound;
	private GameObject explosioneffct;
	public GameObject explosions;
	public GameObject smallexplosion;
	private GameObject smallexplosioneffect;
	public Camera cam;
	public GameObject explosionpos;
	public GameObject explosionpos2;
	public GameObject explosionposition1;
	public GameObject explosionposition2;
	public GameObject explosionposition3;
	public static bool enemyactivate;

	private GameObject[] staticenemiesactivateNow;
	private GameObject[] movingenemiesactivateNow;

	private GameObject[] ammunitionstore;

	private GameObject redarrowalert;
	private GameObject redarrowalert2;
	public static GameObject[] vehicles;
	private bool once=true;

	void Start(){
		enemyactivate=false;
		// Static, so other scripts read the same array; objects tagged after this Start runs are
		// not in it.
		vehicles=GameObject.FindGameObjectsWithTag("vehicle");
		ammunitionstore=GameObject.FindGameObjectsWithTag("ammunitionstore");
		redarrowalert=GameObject.Find("arrowredalert");
		movingenemiesactivateNow=GameObject.FindGameObjectsWithTag("rifleenemy");
		staticenemiesactivateNow=GameObject.FindGameObjectsWithTag("staticenemy");
		redarrowalert2=GameObject.Find("arrowredalert2");
		once=true;
	}
	void Update(){
		

	}

	void OnGUI(){
		
	}

	void OnCollisionEnter(Collision hit){
	// The first contact point anchors the explosions spawned at the impact spot.
	ContactPoint contact = hit.contacts[0];
		if(hit.gameObject.tag=="grenadehitpoint"){
			// Several collisions with hit points cost only one grenade from the shared count.
			if(once==true){
				GameManager.leftgrenades--;
				once=false;
			}
			if(hit.gameObject.name=="VehiclesTarget"){
				explosioneffct = Instantiate(explosions, contact.point, Quaternion.identity) as GameObject;
				smallexplosioneffect = Instantiate(smallexplosion, contact.point, Quaternion.identity) as GameObject;
				// The level name picks which pair of placed marker objects positions the extra
				// explosions.
				if(Application.loadedLevelName=="Level1"){
					explosionEffect1 = Instantiate (prefabexplosion, explosionposition1.transform.position, Quaternion.identity) as GameObject;
					explosionEffect2 = Instantiate (smallexplosion, explosionposition2.transform.position, Quaternion.identity) as GameObject;
					Destroy(explosionEffect2,3.1f);
					
				}else{
					explosionEffect1 = Instantiate (prefabexplosion, explosionpos.transform.position, Quaternion.identity) as GameObject;
					explosionEffect2 = Instantiate (prefabexplosion, explosionpos2.transform.position, Quaternion.identity) as GameObject;

				}
				Destroy(smallexplosioneffect,3.1f);
				if(redarrowalert!=null){
					Destroy (redarrowalert);
				}
				for(int i=0;i<vehicles.Length;i++){
					// The two second delay keeps the vehicles visible while the explosions play.
					Destroy (vehicles[i],2);
				}
				enemyactivate=true;
				// The fire button appears only once enemies have been activated by this hit.
				firebutton.showFirebutton=enemyactivate;
				throwgranadenew.showGrenadeBtn=false;
				// Runs before the five second self destroy below, so the callback still fires.
				Invoke("enableEnemySetsScriptsNow",3.4f);
			}
			else if(hit.gameObject.name=="ammunitionStoreTarget") {
				if(Application.loadedLevelName=="Level1"){
					explosionEffect2 = Instantiate (prefabexplosion, explosionposition3.transform.position, Quaternion.identity) as GameObject;
					
				}
				// Spawned at the grenade's own position rather than at the contact point.
				explosioneffct = Instantiate(explosions, transform.position, Quaternion.identity) as GameObject;
				explosionEffect1 = Instantiate (prefabexplosion, contact.point, Quaternion.identity) as GameObject;
				smallexplosioneffect = Instantiate(smallexplosion, contact.point, Quaternion.identity) as GameObject;
				Destroy(smallexplosioneffect,5);
				if(redarrowalert2!=null){
					Destroy (redarrowalert2);
				}
				for(int i=0;i<ammunitionstore.Length;i++){
					Destroy (ammunitionstore[i],2);
				}
				throwgranadenew.showGrenadeBtn=false;
			}
			// Played at the main camera, so the volume does not depend on how far away the impact
			// is.
			AudioSource.PlayClipAtPoint (grenadeSound, Camera.main.transform.position);
			Destroy (gameObject, 5);
		}
	}

	//called in Invoke.Used to activate rifle and static scripts after the bomb explosion
	void enableEnemySetsScriptsNow(){
		// Enables the cached rifle enemies' movement AI and the static enemies' post AI that were
		// left disabled until the blast.
		for(int i=0;i<movingenemiesactivateNow.Length;i++){
			movingenemiesactivateNow[i].GetComponent<MovingEnemiesAI>().enabled=true;
		}
		for(int i=0;i<staticenemiesactivateNow.Length;i++){
			staticenemiesactivateNow[i].GetComponent<postenemyAI>().enabled=true;
		}
		CancelInvoke("enableEnemySetsScriptsNow");
	}

	

}
