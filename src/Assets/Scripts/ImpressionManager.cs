/*
 * Spawns three impression lanes per encounter and handles the player's pick. The pick reports its
 * data to GameManager and records its texture for the end screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImpressionManager : MonoBehaviour {

	public List<Material> materialList;
	
	[SerializeField] GameObject impressionPrefab;
	[SerializeField] SpawnerScript impressionSpawner;
	[SerializeField] PlayerScript playerScript;

	[SerializeField] SpawnerScript impressionColliderSpawner;
	public List<ImpressionScript> currentImpressions;

	public int NumberOfLanes {
		get {
			return currentImpressions.Count;
		}
	}

	// Use this for initialization
	void Start () {
		currentImpressions = new List<ImpressionScript>();
	}

	public void SelectImpression(ImpressionScript impressionScript) {
		// Walks backwards so that RemoveAt does not skip entries, and the list is empty when the
		// loop ends. If impressionScript matches no entry, every impression is destroyed and
		// nothing is selected.
		for(int i = currentImpressions.Count - 1; i >= 0; i--) {
			if(currentImpressions[i] != impressionScript) {
				currentImpressions[i].DestroyInShortTime();
				currentImpressions.RemoveAt(i);
			} else {
				// Setting this releases GameManager's wait loop.
				GameManager.Instance.selectedImpression = currentImpressions[i].ImpressionData;
                GameOverScreen.finalImpressions.Add(currentImpressions[i].GetComponent<Renderer>().material.mainTexture);
				
				// Parenting to the player makes the chosen impression follow the player until it
				// is destroyed two seconds later.
				currentImpressions[i].transform.parent = playerScript.transform;
				currentImpressions[i].DestroyInShortTime();

				currentImpressions.RemoveAt(i);
			}
		}
	}

	public void SpawnImpressionEncounter(MaskData maskData, bool isPhase3) {
		currentImpressions.Clear();

		// Lane centres are -W/2 + (W/3)/2 + i*W/3. For example, W = 6 gives -2, 0 and 2.
		float spawnerWidthPerLane = GameManager.Instance.GameFieldWidth / 3;
		for(int i = 0; i < 3; i++) {
			ImpressionData impressionData = null;
			if (isPhase3) {
				
			} else {
				impressionData = GameManager.Instance.GetAndRemoveImpressionDataFromPool();
			}

			SpawnImpression(impressionData, -(GameManager.Instance.GameFieldWidth/2) + spawnerWidthPerLane/2 + i * spawnerWidthPerLane);
		}

		// The collider is spawned at the centre. PlayerScript recognises it by its clone name and
		// then selects the nearest impression.
		impressionColliderSpawner.SpawnObject(0);
	}

	void SpawnImpression(ImpressionData impressionData, float horizontalPosition) {
		GameObject spawnedObject = impressionSpawner.SpawnObject(horizontalPosition);
		spawnedObject.GetComponent<ImpressionScript>().ImpressionData = impressionData;
		
		// MaterialIndex is 1-based, so impression "1" uses materialList[0].
		int materialIndex = impressionData.MaterialIndex - 1;

		Debug.Log(materialIndex + " / " + materialList.Count);
		
		spawnedObject.GetComponent<ImpressionScript>().SetMaterialTo(materialList[materialIndex]);
		currentImpressions.Add(spawnedObject.GetComponent<ImpressionScript>());
	}

}
