/*
 * Drives an enemy that walks toward the player over the terrain, stops and fires once within
 * attackDist, and dies by an animation or a ragdoll chosen by its object name. Firing is a raycast
 * from chest height that drains GameManager.MAX_HEALTH while it hits an object tagged "player".
 * While any of the three death clips plays, Update does no chasing or attacking.
 */
using UnityEngine;

public class MovingEnemiesAI : MonoBehaviour 
{
	public Transform player;

	public Transform target;
	public float localSpeed = 9f;
	public float attackDist = 5f;
	public GameObject muzzelFlash;
	public AnimationClip moveAnim,attackAnim,idleAnim;
	float tempspeed;
	RigidbodyConstraints tempconstraints;
	bool isAttackAnimationStart ;
	public AnimationClip death_belt,death_back,death_squat;
	GameObject ragdollenemy;
	public GameObject ragdoll;
	public GameObject[] ragdollpos;

	//weapon
	public AudioClip deathsound;
	public AudioClip fireSound;
	public float repeatFireSoundTimer=1f;
	/// <summary>
	/// While set, no new fire sound plays; firefalse clears it repeatFireSoundTimer seconds after
	/// each shot sound, so at 1 the sound repeats at most once a second.
	/// </summary>
	bool fire=false;


	void Start () 
	{
		// Kept so Update can restore the chase speed and rigidbody constraints when the player
		// leaves range.
		tempspeed = localSpeed;
		tempconstraints = rigidbody.constraints;
		fire = false;
	}

	void Update () 
	{
		// The two stair enemies keep their own height; every other enemy is snapped to the active
		// terrain's surface each frame.
		if(gameObject.name!="stairdownEnemy2" && gameObject.name!="stairdownEnemy1")
		{
		transform.position = new Vector3(transform.position.x,Terrain.activeTerrain.SampleHeight (transform.position),transform.position.z)	;
		}
		if(!animation.IsPlaying(death_belt.name) && !animation.IsPlaying(death_back.name) && !animation.IsPlaying(death_squat.name))
		{
			if(Vector3.Distance(transform.position,player.position) > attackDist){
				
				// Turns a fraction deltaTime*9 of the way toward the player each frame, then drops
				// pitch and roll so the enemy stays upright.
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (player.position - transform.position), Time.deltaTime * 9f);
				transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
				// localSpeed is in units per second along the forward axis: 9 at 60 fps moves 0.15
				// units a frame.
				Vector3 localDir = transform.TransformDirection(0, 0, localSpeed);
				rigidbody.MovePosition(rigidbody.position + localDir*Time.deltaTime);
				gameObject.animation.Play(moveAnim.name, PlayMode.StopAll);
			}
						
			if(Vector3.Distance(transform.position,player.position) <= attackDist) 
			{ 
				localSpeed=0;
				Attack ();
				// In range the rigidbody is frozen; out of range it gets its own constraints back,
				// so the enemy chases again.
				rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeAll; 
			}
			else
			{
				localSpeed = tempspeed;
				rigidbody.constraints = tempconstraints;
			}
		}
	}
	
	
	void Attack()
	{
		target= GameObject.FindGameObjectWithTag("player").transform;
		Vector3 direction = (target.position - transform.position);
		if(!animation.IsPlaying(death_belt.name) && !animation.IsPlaying(death_back.name) && !animation.IsPlaying(death_squat.name))
		{
			gameObject.animation.Play(attackAnim.name, PlayMode.StopAll);
			if(!fire)
			{
				fire = true;
				audio.PlayOneShot(fireSound,2f);
				Invoke("firefalse",repeatFireSoundTimer);
			}
			if(muzzelFlash!=null)
			muzzelFlash.SetActive(true);
		}
		
		RaycastHit hit;
		// Clearing the x and z parts keeps the enemy turned toward the target without tilting.
		Quaternion rot=Quaternion.LookRotation(direction*2.0f);
		rot.x = 0;
		rot.z = 0;
		transform.rotation=rot;

		// The ray starts 1.7 units above the enemy's origin and only its first hit counts, so
		// anything between enemy and player blocks the damage; nothing is hit while paused or
		// after game over.
		if (!GameManager.isPause && !GameManager.isGameOver && Physics.Raycast(transform.position + new Vector3(0,1.7f,0), direction, out hit)) 
		{
			if(hit.collider.tag == "player") 			
			{
					// Each second the ray hits the player takes 11.4 off GameManager.MAX_HEALTH,
					// 0.19 a frame at 60 fps, whatever the frame rate.
					GameManager.MAX_HEALTH -= 11.4f * Time.deltaTime;

				Vector3 incomingVec = hit.point - transform.position;
				Vector3 reflectVec = Vector3.Reflect(incomingVec, hit.normal);
				Debug.DrawLine((transform.position + new Vector3(0,1.7f,0)), hit.point, Color.red);
				Debug.DrawRay(hit.point, reflectVec, Color.green);
			}

		}

	}

	void firefalse()
	{
		fire = false;
	}
	void OnCollisionEnter(Collision col){
			
		if (col.gameObject.tag.Equals ("Grenade")) {
			Physics.IgnoreCollision (col.gameObject.collider, gameObject.collider);
		}
	}
	/// <summary>
	/// Adds 50 cash and plays the death sound at the camera. patrolenemy1 plays the belt clip and
	/// is destroyed after 2.7 s; patrolenemy2 plays the squat clip if it was attacking, else the
	/// back clip, and goes after 1 s. The stair enemies hide and leave a ragdoll at their
	/// ragdollpos slot for 2.7 s.
	/// </summary>
	public void death()
	{
		GameManager.cash += 50;
		AudioSource.PlayClipAtPoint(deathsound,Camera.main.transform.position);

		if(muzzelFlash){
			muzzelFlash.SetActive(false);
		}

		if(gameObject.name.Equals("patrolenemy1")){
			gameObject.animation[death_belt.name].layer = 13;
			gameObject.animation.Play(death_belt.name,PlayMode.StopAll);
			Destroy (this.gameObject,2.7f);
		}
		else if(gameObject.name.Equals("patrolenemy2")){

			gameObject.animation[death_squat.name].layer = 14;
			if(animation.IsPlaying(attackAnim.name))
			{
				gameObject.animation.Play(death_squat.name,PlayMode.StopAll);
				Destroy (this.gameObject, 1f);
			}
			else if (!animation.IsPlaying(attackAnim.name))
			{
				gameObject.animation[death_back.name].layer = 15;
				gameObject.animation.Play(death_back.name,PlayMode.StopAll);
				Destroy (this.gameObject, 1f);
			}
		}
		else if(gameObject.name.Equals("stairdownEnemy1"))
		{
			gameObject.SetActive(false);
			ragdollenemy=Instantiate(ragdoll,ragdollpos[0].transform.position,transform.rotation) as GameObject;
			Destroy(ragdollenemy,2.7f);
		}
		else if(gameObject.name.Equals("stairdownEnemy2"))
		{
			gameObject.SetActive(false);
			ragdollenemy=Instantiate(ragdoll,ragdollpos[1].transform.position,transform.rotation) as GameObject;
			Destroy(ragdollenemy,2.7f);
		}
	}
}
