/*
 * Steps through enemy groups in order. Once the active group is shown and none of its children
 * keeps a BoxCollider, it re-enables and resumes the player's customehomove, destroys that group
 * and activates the next one. Clearing the fourth group sets GameManager.missionCleared.
 */
using UnityEngine;

public class enemysets : MonoBehaviour {
	public int EnemyCollectionActive;
	public GameObject[] enemyCollection; 
	public GameObject player;
	public GameObject[] enemyCollectionsubset;
	public static bool enemyactivestatus = false;

		// Use this for initialization
		void Start () {
		enemyactivestatus = false;
		}
	
		// Update is called once per frame
		void Update () {

		// Indices 0 to 2 advance. Clearing group 2 activates group 3, and later frames take the
		// else branch, so enemyCollection needs at least four entries.
		if(EnemyCollectionActive<=2){
				if((enemyCollection[EnemyCollectionActive].GetComponentsInChildren<BoxCollider>().Length == 0) && ( enemyCollection[EnemyCollectionActive].activeSelf)){

				enemyactivestatus = true;
		
				player.GetComponent<customehomove>().enabled = true;
				player.GetComponent<customehomove>().Resume();
				Destroy(enemyCollection[EnemyCollectionActive]);
					EnemyCollectionActive++;
		
					enemyCollection[EnemyCollectionActive].SetActive(true);
				}
			
			}
		else if (enemyCollection[3] && (enemyCollection[3].GetComponentsInChildren<BoxCollider>().Length == 0) && (enemyCollection[3].activeSelf)){
			print("Mission Cleared!!!!!!!");
			GameManager.missionCleared = true;
			}
		}
	
}
