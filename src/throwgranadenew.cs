/*
 * Shows an on-screen grenade button and throws a grenade along an arc. A touch that begins on the
 * button plays the throw animation, and 1.5 s later a coroutine starts. That coroutine picks a
 * target from the player's current waypoint and moves the grenade toward it frame by frame.
 */
using UnityEngine;
using System.Collections;

public class throwgranadenew : MonoBehaviour {
    public GameObject grenade;
	public AnimationClip gernadethru;
	public Transform mainplayer;
	private GameObject target;
	public GameObject grenadePostion;
	private GameObject prefebgrenade;
	public GameObject prefebG;
public Texture grenadeTexture;
private Transform throwTarget;
public Transform[] targetArray;
public float firingAngle = 45.0f;
public float gravity = 9.8f;
private Rect grenaderect;
public Texture hidebutton;
public static bool showGrenadeBtn = true;
	private bool grenadeinstantiated	= false;
public static bool multitouch = true;

	// Use this for initialization
	void Start () {
		showGrenadeBtn = true;
		grenadeinstantiated = false;
		mainplayer.animation[gernadethru.name].layer = 1;
		// Touch positions count from the bottom-left, so this rect near y = 0 lines up with the
		// button drawn at 0.768 of the height in top-left GUI coordinates.
		grenaderect = new Rect(Screen.width * 0.02f, Screen.height * 0.01f, Screen.width * 0.13f, Screen.width * 0.13f);
	}
		
void  OnGUI (){
		
if( !showGrenadeBtn || GameManager.isPause || GameManager.isGameOver || GameManager.currentHealth<=0){
			return;
		}

		for(int i=0; i<Input.touchCount; i++){
		Touch touch = Input.GetTouch(i);
		if(grenaderect.Contains(touch.position) ){
			if(touch.phase == TouchPhase.Began){
			multitouch = false;
			}
		}
		}

// The pressed frame draws the texture 0.02 of the width larger and shifted up and left, then
// restores the flag so only a new Began touch throws again.
if(!multitouch){
    mainplayer.animation.Play(gernadethru.name);
	Invoke("throwGrenade",1.5f);
	multitouch = true;
    GUI.DrawTexture(new Rect(Screen.width * 0.02f - Screen.width * 0.01f,Screen.height * 0.768f - Screen.height * 0.01f
		   ,Screen.width * 0.15f,Screen.width * 0.15f * 128f/132f), grenadeTexture);
}
else{
	GUI.DrawTexture(new Rect(Screen.width * 0.02f,Screen.height * 0.768f
		   ,Screen.width * 0.13f,Screen.width * 0.13f * 128f/132f), grenadeTexture);
}

if(Application.platform == RuntimePlatform.WindowsEditor){
	// Holding G schedules a throw on every OnGUI call. CancelInvoke in throwGrenade drops the
	// rest, so the calls pending within 1.5 s yield one throw.
	if(Input.GetKey(KeyCode.G)){
		mainplayer.animation.Play(gernadethru.name);
	Invoke("throwGrenade",1.5f);
}
}
}


void throwGrenade(){
	StartCoroutine("SimulateProjectile");
	CancelInvoke("throwGrenade");
}
	
IEnumerator SimulateProjectile(){

		// The target depends on the waypoint. At other points throwTarget keeps its last value;
		// if no throw has happened yet it is null and nothing is thrown.
		if(customehomove.currentPoint == 7){
		throwTarget = targetArray[0];
		}
		else if(customehomove.currentPoint == 9){
		throwTarget = targetArray[1];
		}
		if(throwTarget == null)
			yield break;
		prefebgrenade = Instantiate(prefebG, grenadePostion.transform.position, grenadePostion.transform.rotation) as GameObject;
		float target_Distance = Vector3.Distance(prefebgrenade.transform.position, throwTarget.position);
		// Solves the range formula d = v²·sin(2θ)/g for v², so this value is the squared speed. At
		// 45° with g of 9.8, a 20-unit throw gives v² of 196, a speed of 14, Vx and Vy of about
		// 9.9, and a flight of about 2.02 s.
		float projectile_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);
		float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
		float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);
		float flightDuration = target_Distance / Vx;
		prefebgrenade.transform.rotation = Quaternion.LookRotation(throwTarget.position - prefebgrenade.transform.position);
		float elapse_time = 0;
		while (elapse_time < flightDuration)
		{
			// Moves along the local axes of the grenade, which is aimed at the target. The forward
			// speed is 1.65·Vx, so over flightDuration it covers about 1.65 times target_Distance.
			prefebgrenade.transform.Translate(0,(Vy /1.6f - (gravity * elapse_time)) * Time.deltaTime,(Vx*1.65f) * Time.deltaTime);
			elapse_time += Time.deltaTime;
			yield return null;
		}
	}
}
