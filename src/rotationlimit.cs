using UnityEngine;

/// <summary>
/// Sits beside MouseLook on the camera. MouseLook turns at its own sensitivity times these factors,
/// and not at all while paused, after game over or mission clear, or after a melee kill until the
/// player moves on along the main path.
/// </summary>
public class rotationlimit : MonoBehaviour {
	public static float sensitivityX = 1f;
	public static float sensitivityY = 1f;
	public static bool paused;
	public static bool gameover;
	public static bool missionclear;
	public static bool stoprotationAtaPoint;
	MouseLook look;
	float lookX, lookY;

	void Start () {
		// Statics outlive a scene reload, so a restart after a pause can look around again.
		sensitivityX = 1f;
		sensitivityY = 1f;
		paused = false;
		gameover = false;
		missionclear = false;
		stoprotationAtaPoint = false;
		look = GetComponent<MouseLook>();
		lookX = look.sensitivityX;
		lookY = look.sensitivityY;
	}

	void Update () {
		if (stoprotationAtaPoint && customehomove.playerstartmove) {
			stoprotationAtaPoint = false;
		}
		look.enabled = !paused && !gameover && !missionclear && !stoprotationAtaPoint;
		look.sensitivityX = lookX * sensitivityX;
		look.sensitivityY = lookY * sensitivityY;
	}
}
