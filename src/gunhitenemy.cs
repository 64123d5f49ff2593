/*
 * Resolves a strike against tower riflemen. On colliding with one, it pays 50 cash and shows blood
 * once, then kills that enemy through TowerEnemiesAI. After Invoke delays it holds the player in
 * an idle pose, and later it resumes the path mover that matches the tower that was cleared.
 */
using UnityEngine;

public class gunhitenemy : MonoBehaviour {
    
	public AnimationClip death_belt;
	public AnimationClip death_back;
	
	public AnimationClip idleAnim;
	public AnimationClip gunhitAnim;
	
	public GameObject prefebBlood;
		private GameObject bloodEffect;
	
	public AudioClip deathsound;
	/// <summary>
	/// This flag is static, so one value covers every instance. It is cleared in Start and by
	/// moveToNextTower2, so repeated contacts in between pay the cash only once.
	/// </summary>
	public static bool cashonce = false;

	// Use this for initialization
	void Start () {
		cashonce = false;
	}


	void Update () {
	
	}
	
	public void playIdleAnim(){
		// Stops whichever mover is enabled, checking hoMove first. The idle pose is skipped while
		// gunhitAnim still plays.
		if(gameObject.transform.root.GetComponent<hoMove>().enabled ){
			gameObject.transform.root.GetComponent<hoMove>().enabled = false;
		}
		else if(gameObject.transform.root.GetComponent<customehomove>().enabled){
			gameObject.transform.root.GetComponent<customehomove>().enabled = false;
		}
		if(!gameObject.transform.root.animation.IsPlaying(gunhitAnim.name)){
			gameObject.transform.root.animation.Play(idleAnim.name, PlayMode.StopAll);
		}
	}

void OnCollisionEnter( Collision col ){
	if(col.gameObject.tag == "towerrifleenemy"){
			
		firebutton.showgunhitbutton = false;
		rotationlimit.stoprotationAtaPoint = true;
		ContactPoint contact = col.contacts[0];
		if(!cashonce){
			GameManager.cash += 50;
		AudioSource.PlayClipAtPoint(deathsound, transform.position);
		
		bloodEffect = Instantiate(prefebBlood, contact.point, transform.rotation) as GameObject;
				Destroy(bloodEffect,1.2f);
				
				cashonce = true;
		}
		if(col.gameObject.name == "towerrifleenemy1"){
			col.gameObject.GetComponent<TowerEnemiesAI>().death();
			
			// Idle starts at 0.7 s and movement resumes at 2.9 s. The second tower follows the
			// same pattern through moveDown, which leaves cashonce set.
			Invoke("playIdleAnim",0.7f);
			 Invoke("moveToNextTower2", 2.9f);
		}
		else if(col.gameObject.name == "towerrifleenemy2"){
			col.gameObject.GetComponent<TowerEnemiesAI>().death();
			
			Invoke("playIdleAnim",1.0f);
			Invoke("moveDown", 2.9f);
		}
	  
      }
}

    void moveToNextTower2(){
	enemysets.enemyactivestatus = true;
	cashonce = false;
    gameObject.transform.root.GetComponent<hoMove>().Resume();
	gameObject.transform.root.GetComponent<hoMove>().enabled = true;
	}
	
	void moveDown(){
	enemysets.enemyactivestatus = true;
	gameObject.transform.root.GetComponent<customehomove>().Resume();
	gameObject.transform.root.GetComponent<customehomove>().enabled = true;
	}
    
}
