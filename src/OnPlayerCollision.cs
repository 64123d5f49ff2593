/*
 * Knocks obstacles over. When "player 1" hits the object named barrier1 or sandbag02, a static
 * flag is set that every instance sees. Once customehomove.playerstartmove is true, each instance
 * frees the rigidbodies of all objects tagged barrier or sandbags, and two seconds later the named
 * object is deactivated.
 */
using UnityEngine;

public class OnPlayerCollision : MonoBehaviour
{
	public GameObject player;
	public static bool collidewithbarrierHurdle = false;
	public static bool collidewithsandHurdle;
	GameObject[] barriers,sandbags;

	void Start ()
	{
		collidewithbarrierHurdle = false;
		collidewithsandHurdle = false;
		barriers = GameObject.FindGameObjectsWithTag ("barrier");
		sandbags = GameObject.FindGameObjectsWithTag ("sandbags");
	}

	void Update()
	{
		if(collidewithbarrierHurdle && customehomove.playerstartmove)
		{
			for (int i=0; i<barriers.Length; i++) {
				barriers[i].rigidbody.constraints = RigidbodyConstraints.None;

			}
			Invoke ("setBarriersfalse",2f);
		}
		if(collidewithsandHurdle && customehomove.playerstartmove)
		{
			for (int i=0; i<sandbags.Length; i++) {
				sandbags[i].rigidbody.constraints = RigidbodyConstraints.None;
				
			}
			Invoke ("setbagsfalse",2f);
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name.Equals ("player 1")&& gameObject.name.Equals ("barrier1")) {

			collidewithbarrierHurdle = true;
		}
		if (col.gameObject.name.Equals ("player 1")&& gameObject.name.Equals ("sandbag02")) {
			
			collidewithsandHurdle = true;
		}
	}

	void setBarriersfalse()
	{
		if (gameObject.name.Equals ("barrier1")) {
			gameObject.SetActive (false);
			// Update queues this call every frame while the flag is set, so the calls still queued
			// are cancelled once the object is off.
			CancelInvoke("setBarriersfalse");
		}
	}

	void setbagsfalse()
	{
		if (gameObject.name.Equals ("sandbag02")) {
			gameObject.SetActive (false);
			CancelInvoke("setbagsfalse");
		}
	}

}
