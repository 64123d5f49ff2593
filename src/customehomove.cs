using UnityEngine;

/// <summary>
/// Moves the player along the main path's waypoints at speed. It halts at each stop point and at
/// the last waypoint until Resume is called; currentPoint is the waypoint last reached.
/// </summary>
public class customehomove : MonoBehaviour {
	public Transform[] waypoints;
	public int[] stopPoints;
	public float speed = 10f;
	public static int currentPoint;
	public static bool playerstartmove;
	bool stopped;

	void Start () {
		// Statics outlive a scene reload, so a restart begins again at the first waypoint.
		currentPoint = 0;
		playerstartmove = false;
		stopped = false;
	}

	void Update () {
		if (stopped) {
			return;
		}
		playerstartmove = true;
		Vector3 next = waypoints[currentPoint + 1].position;
		transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, next) > 0f) {
			return;
		}
		currentPoint++;
		if (currentPoint == waypoints.Length - 1 || System.Array.IndexOf(stopPoints, currentPoint) >= 0) {
			stopped = true;
			playerstartmove = false;
			// Waypoint 9 faces the ammunition store: show the grenade button the vehicle blast hid.
			if (currentPoint == 9) {
				throwgranadenew.showGrenadeBtn = true;
			}
		}
	}

	/// <summary>
	/// Sets the player going again from a stop point; at the last waypoint it stays.
	/// </summary>
	public void Resume () {
		if (currentPoint < waypoints.Length - 1) {
			stopped = false;
		}
	}
}
