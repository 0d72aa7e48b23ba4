/*
 * Starts the sibling SpawnerScript's automatic spawning on one side of the game field. With a
 * width of 6, the left side uses -2 to -3 and the right side uses 3 to 2.
 */
using UnityEngine;

public class TreeSpawnerScript : MonoBehaviour {

	[SerializeField] GameManager gameManager;
	
	[SerializeField] bool isLeftSide;

	// Use this for initialization
	void Start () {
		SpawnerScript spawnerScript = GetComponent<SpawnerScript>();
		if(isLeftSide) {
			spawnerScript.StartSpawningAutomatically(-2, -(gameManager.GameFieldWidth/2));
		} else {
			spawnerScript.StartSpawningAutomatically(gameManager.GameFieldWidth/2, 2);
		}
	}
}
