using UnityEngine;

public class TowerEnemiesAI : MonoBehaviour 
{
	public GameObject Playr;
	public GameObject Muzzle;
	public float activation;
	public AnimationClip lookingaroundAnim,idleAnim,attackAnim,deathAnim;
	
	Vector3 temp;
	public GameObject lookpoint;
	public AudioClip Fire,deathsound;
	bool soundcheck;
	bool stopidleAnim;
	
	void Start () 
	{
		stopidleAnim=false;
	}

	void Update ()
	{
		// The melee button shows once the player comes within activation of this enemy while it lives.
		if (!stopidleAnim && Vector3.Distance (transform.position, Playr.transform.position) < activation) {
			firebutton.showgunhitbutton = true;
		}
	}
	
	/// <summary>
	/// stopidleAnim guards against playing the death animation and scheduling destruction more than
	/// once.
	/// </summary>
	public void death()
	{
		if (!stopidleAnim) {
			animation [deathAnim.name].layer = 13;
			animation.CrossFade (deathAnim.name, 0.21f, PlayMode.StopAll);
			Destroy (gameObject, 1.1f);
			stopidleAnim = true;
		}
	}
}
