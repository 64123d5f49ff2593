/*
 * Drives a stationary gunman. Once the player is within activationdistance, it turns to face them,
 * and while an eye-level raycast reaches the player it drains GameManager.MAX_HEALTH and plays the
 * attack. Enemies with the listed names shoot without pause, while the rest follow a cycle counted
 * down by timer. death pays cash and picks a death clip or a ragdoll by the object's name. For
 * some names it also switches on a StairDownEnemy after a delay.
 */
using UnityEngine;

public class postenemyAI : MonoBehaviour
{
	private RaycastHit hit;
	public Transform Playr ;
	private float distance ;
	public float activationdistance ;
	public GameObject Muzzle;
	public AnimationClip attackAnim;
	public AnimationClip death_lying;
	public AnimationClip sitidleAnim;
	public float customtimer = 30.0f;
	/// <summary>
	/// Counts down every frame whether the player is seen or not, and is only reset inside the
	/// sighting branch. If the player hides until timer drops below 23, it keeps falling until the
	/// next sighting resets it.
	/// </summary>
	private float timer;
	
	public AnimationClip death_belt;
	public AnimationClip death_back;
	public AnimationClip death_squat;
	
	private GameObject ragdollenemy;
	public GameObject ragdoll;
	public GameObject[] ragdollpos;
	private bool once;
	private bool fire;
	
	public GameObject StairDownEnemy1;
	public GameObject StairDownEnemy2;
	
	public AudioClip deathsound;
	public AudioClip fireSound;
	public float repeatFireSoundTimer = 1;
	private float raycastDistance;

	// Use this for initialization
	void Start () {
		timer = customtimer;
		once = false;
		fire = false;
		raycastDistance = 150.0f;
	}
	
	// Update is called once per frame
	void Update () {

        timer -= Time.deltaTime;

        distance = Vector3.Distance(transform.position, Playr.transform.position);

        if (distance < activationdistance)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Playr.transform.position - transform.position), Time.deltaTime * 9f);
            // Keeps only the yaw, so the body turns toward the player but never tilts.
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
           
            Vector3 direction = Playr.transform.position - transform.position;           
            // The ray is cast from 1.9 units above the pivot. If something nearer blocks the line,
            // its tag is not player and nothing happens this frame.
            if (!GameManager.isPause && !GameManager.isGameOver && Physics.Raycast(transform.position + new Vector3(0, 1.9f, 0), direction, out hit, raycastDistance))
            {
               Debug.DrawLine(transform.position + new Vector3(0, 1.9f, 0), hit.point, Color.red);
                
            if (hit.collider.tag == "player")
            {
                if (gameObject.name.Equals("watchtowerenemy") || gameObject.name.Equals("stairenemy1") || gameObject.name.Equals("stairenemy2") 
                    || gameObject.name.Equals("PostEnemy1") || gameObject.name.Equals("PostEnemy2") || gameObject.name.Equals("hiddenlyingEnemy") )
                {
                    
                    // Every second of sight takes 11.4 off MAX_HEALTH, 0.19 a frame at 60 fps,
                    // whatever the frame rate.
                    GameManager.MAX_HEALTH -= 11.4f * Time.deltaTime;
                    // Skipped while a death clip plays, so the attack cannot cut off a death
                    // animation started by death().
                    if (!animation.IsPlaying(death_belt.name) && !animation.IsPlaying(death_back.name) && !animation.IsPlaying(death_squat.name) && !animation.IsPlaying(death_lying.name))
                    {
                        attack();
                    }
                }
                else if (timer < 30.0f && timer >= 25.0f)
                {
                    GameManager.MAX_HEALTH -= 11.4f * Time.deltaTime;

                    if (!animation.IsPlaying(death_belt.name) && !animation.IsPlaying(death_back.name) && !animation.IsPlaying(death_squat.name) && !animation.IsPlaying(death_lying.name))
                    {
                        attack();
                    }
                }
                else if (timer < 25.0f && timer >= 24.9)
                {
                    if (!animation.IsPlaying(death_belt.name) && !animation.IsPlaying(death_back.name) && !animation.IsPlaying(death_squat.name) && !animation.IsPlaying(death_lying.name))
                    {
                        animation[sitidleAnim.name].layer = 15;
                        animation.Play(sitidleAnim.name, PlayMode.StopAll);
                    }
                    if (Muzzle)
                    {
                        Muzzle.SetActive(false);
                    }


                }
                else if (timer < 23.0f)
                {
                    timer = customtimer;
                }
            }
		}
	}
  }

/// <summary>
/// Called on every frame the enemy fires. The fire flag limits the shot sound to once per
/// repeatFireSoundTimer seconds (1 by default), while the muzzle and clip are set each frame.
/// </summary>
void attack()
{
    animation[attackAnim.name].layer = 14;
    animation.Play(attackAnim.name, PlayMode.StopAll);
    
    if (Muzzle != null)
        {
            Muzzle.SetActive(true);
        }
        if (!fire)
        {
            fire = true;
            audio.PlayOneShot(fireSound, 2.0f);
            Invoke("firefalse", repeatFireSoundTimer);
        }
    }

void firefalse ()
{
    fire = false;
}

/// <summary>
/// Each name maps to its own clip and layer. A name that matches no branch still pays cash and
/// hides the muzzle, but the object stays in the scene.
/// </summary>
public void death(){
	GameManager.cash += 50;
	AudioSource.PlayClipAtPoint(deathsound, Camera.main.transform.position);
	
	if(Muzzle){
		Muzzle.SetActive(false);
	}
	if(gameObject.name.Equals("hiddenenemy1")){
			gameObject.animation[death_back.name].layer=11;
			gameObject.animation.Play(death_back.name, PlayMode.StopAll);
			Destroy(gameObject,1.0f);
		}
		else if(gameObject.name.Equals("hiddenenemy2")){
			gameObject.animation[death_squat.name].layer=12;
			gameObject.animation.Play(death_squat.name, PlayMode.StopAll);
			Destroy(gameObject,1.0f);
		}
		else if(gameObject.name.Equals("PostEnemy1"))
		{
			gameObject.animation[death_back.name].layer=16;
			gameObject.animation.Play(death_back.name, PlayMode.StopAll);
			Destroy(gameObject,1.0f);
            // The 0.9 s delay falls before the Destroy at 1.0 s. Unity drops pending Invoke calls
            // once the component is destroyed, so a later delay would never activate the stair
            // enemy.
            Invoke("ActivateStairDownEnemy1Now", 0.9f);
		}
		else if(gameObject.name.Equals("PostEnemy2"))
		{
			gameObject.animation[death_back.name].layer=18;
			gameObject.animation.Play(death_back.name, PlayMode.StopAll);
			Destroy(gameObject,1.0f);
             Invoke("ActivateStairDownEnemy2Now", 0.9f);
		}
		else if(gameObject.name.Equals("hiddenlyingEnemy"))
		{
			gameObject.animation[death_lying.name].layer=17;
			gameObject.animation.Play(death_lying.name, PlayMode.StopAll);
			Destroy(gameObject,0.5f);
		}
		else if(gameObject.name.Equals("watchtowerenemy")){
			gameObject.SetActive(false);
			
		// The once flag keeps repeated death() calls within 3 s from spawning a second ragdoll.
		// ragdollpos needs three entries, indexed 0, 1 and 2 by name.
		if(!once){
		ragdollenemy = Instantiate(ragdoll, ragdollpos[0].transform.position, transform.rotation) as GameObject;
		once = true;
		}
		Destroy(ragdollenemy,5.4f);
		
		}
		else if(gameObject.name.Equals("stairenemy1")){
			gameObject.SetActive(false);
			
		if(!once){
		ragdollenemy = Instantiate(ragdoll, ragdollpos[1].transform.position, transform.rotation) as GameObject;
		once = true;
		}
		Destroy(ragdollenemy,2.7f);
		Invoke("ActivateStairDownEnemy1Now", 2.9f);
		
		}
		else if(gameObject.name.Equals("stairenemy2")){
			gameObject.SetActive(false);
		if(!once){
		ragdollenemy = Instantiate(ragdoll, ragdollpos[2].transform.position, transform.rotation) as GameObject;
		once = true;
		}
		Destroy(ragdollenemy,2.7f);
		Invoke("ActivateStairDownEnemy2Now", 2.9f);
		
		}
		Invoke("oncefalse", 3.0f);
}

void oncefalse(){
	once = false;
	CancelInvoke("oncefalse");
}

/// <summary>
/// CancelInvoke drops any further pending calls of this name, so repeated scheduling switches the
/// enemy on once.
/// </summary>
void ActivateStairDownEnemy1Now(){
 StairDownEnemy1.SetActive(true);
 CancelInvoke("ActivateStairDownEnemy1Now");
}

void ActivateStairDownEnemy2Now(){
 StairDownEnemy2.SetActive(true);
 CancelInvoke("ActivateStairDownEnemy2Now");
}

}
