/*
 * Spawns one to three mask lanes per encounter and handles the player's pick. The chosen mask goes
 * back to GameManager's culled pool, shrinks, and is carried by the player. Masks that were not
 * chosen are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaskManager : MonoBehaviour {

	public List<Material> materialList;

	[SerializeField] GameObject maskPrefab;
	[SerializeField] SpawnerScript maskSpawner;
	[SerializeField] SpawnerScript maskColliderSpawner;
	[SerializeField] PlayerScript playerScript;
	
	public List<MaskScript> currentMasks;

	public int NumberOfLanes {
		get {
			return currentMasks.Count;
		}
	}

	// Use this for initialization
	void Start () {
		currentMasks = new List<MaskScript>();
	}

	public void SelectMask(MaskScript maskScript) {
		Debug.Log("we have " + currentMasks.Count + " masks");
		// Iterates backwards so that RemoveAt keeps indices valid, leaving the list empty. If
		// maskScript matches no entry, all masks are destroyed and nothing is selected.
		for(int i = currentMasks.Count - 1; i >= 0; i--) {
			Debug.Log(i.ToString());
			if(currentMasks[i] != maskScript) {
				Debug.Log("DESTROY THIS MASK " + i.ToString());
				currentMasks[i].DestroyInShortTime();
				currentMasks.RemoveAt(i);
			} else {
				GameManager.Instance.selectedMask = currentMasks[i].MaskData;
				// Returning the chosen mask to the pool is what lets it appear again in later
				// encounters.
				GameManager.Instance.AddMaskToCulledList(currentMasks[i].MaskData);
				currentMasks[i].transform.parent = playerScript.transform;
				// Removing the collider stops the carried mask from triggering more collisions.
				currentMasks[i].DestroyColliderAndScaleDown(playerScript.transform);

				currentMasks[i].DestoryInLongTime();
				currentMasks.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Mask count is 1 in phase 3 and 2 on a first choice. Otherwise it is 2 or 3 with even odds,
	/// because Random.value greater than 0.5 gives 2.
	/// </summary>
	public void SpawnMaskEncounter(bool isFirstMaskChoice, bool isPhase3) {
		currentMasks.Clear();
		if (isPhase3) {
			SpawnMasks(1);
		} else if(isFirstMaskChoice) {
			SpawnMasks(2);
		} else if(Random.value > 0.5f) {
			SpawnMasks(2);
		} else {
			SpawnMasks(3);
		}

		maskColliderSpawner.SpawnObject(0);
	}

	void SpawnMasks(int amount) {
		// With W = 6, two masks sit at -1.5 and 1.5, and three masks sit at -2, 0 and 2.
		float spawnerWidthPerLane = GameManager.Instance.GameFieldWidth / amount;
		for(int i = 0; i < amount; i++) {
			SpawnMask(GameManager.Instance.GetAndRemoveMaskDataFromPool(), -(GameManager.Instance.GameFieldWidth/2) + spawnerWidthPerLane/2 + i * spawnerWidthPerLane);
		}
	}

	void SpawnMask(MaskData maskData, float horizontalPosition) {
		GameObject spawnedObject = maskSpawner.SpawnObject(horizontalPosition);
		spawnedObject.GetComponent<MaskScript>().MaskData = maskData;

		Material maskMaterial = GetMaskMaterial(maskData);
		
		spawnedObject.GetComponent<MaskScript>().SetMaterialTo(maskMaterial);
		currentMasks.Add(spawnedObject.GetComponent<MaskScript>());
	}

	Material GetMaskMaterial(MaskData maskData) {
		foreach(Material material in materialList) {
			if(material.name.Equals(maskData.GetMaterialName())) {
				return material;
			}
		}
		// Returns the first material whose name matches, or null if none matches.
		return null;
	}

}
