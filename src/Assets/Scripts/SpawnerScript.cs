/*
 * Instantiates a randomly chosen prefab at distance radius along x and a given z position, then
 * parents it to the world object so it turns with that object. It can do this on request or in an
 * endless loop with random delays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnerScript : MonoBehaviour {

	[SerializeField] List<GameObject> prefabsToSpawn;
	[SerializeField] GameObject worldParentObject;
	
	[SerializeField] float radius;
	
	[SerializeField] bool spawnAutomatically;
	[SerializeField] float minDelayBetweenSpawning;
	[SerializeField] float maxDelayBetweenSpawning;

	[SerializeField] float minHorizontalPosition;
	[SerializeField] float maxHorizontalPosition;

	// Use this for initialization
	void Start () {
		if (spawnAutomatically) {
			StartSpawningAutomatically(minHorizontalPosition, maxHorizontalPosition);
		}
	}

	public void StartSpawningAutomatically(float minHorizontalPosition, float maxHorizontalPosition) {
		StartCoroutine(SpawnAutomatically(minHorizontalPosition, maxHorizontalPosition));
	}

	public GameObject SpawnObject(float horizontalPosition) {
		GameObject spawnedObject = null;
		
		Quaternion quat = new Quaternion();
		quat.SetLookRotation(Vector3.down);

		// The horizontalPosition argument becomes the z coordinate.
		spawnedObject = Instantiate(prefabsToSpawn[Random.Range(0, prefabsToSpawn.Count)], new Vector3(radius, 0, horizontalPosition), quat) as GameObject;
		// The object has no parent yet, so this local rotation is its world rotation. Setting
		// parent afterwards keeps that world pose.
		spawnedObject.transform.localRotation = Quaternion.Euler(new Vector3(90, 90, 0));
		spawnedObject.transform.parent = worldParentObject.transform;
		return spawnedObject;
	}

	IEnumerator SpawnAutomatically(float minHorizontalPosition, float maxHorizontalPosition) {
		// The loop ends only when the component or its GameObject is destroyed or deactivated.
		while(true) {
			yield return new WaitForSeconds(Random.Range(minDelayBetweenSpawning, maxDelayBetweenSpawning));

			SpawnObject(Random.Range(minHorizontalPosition, maxHorizontalPosition));
		}
	}
}
