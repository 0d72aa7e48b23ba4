/*
 * Runs a game round as a chain of coroutines that alternate mask and impression choices. Start
 * fills a pool of 10 masks and 57 impressions, then starts phase 1. Phase 1 repeats encounters
 * until the culled mask pool holds five or fewer masks. Phase 2 runs one more encounter, and then
 * the scene with build index 2 is loaded. Other components reach the manager through the static
 * Instance. They report a choice by writing selectedMask or selectedImpression, which the
 * coroutines poll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// MaskManager.SelectMask and ImpressionManager.SelectImpression write these. The phase
	/// coroutines wait until they are non-null, and ResetSelection clears them between encounters.
	/// </summary>
	[HideInInspector]
	public MaskData selectedMask;
	[HideInInspector]
	public ImpressionData selectedImpression;

	[SerializeField] MaskManager maskManager;
	[SerializeField] ImpressionManager impressionManager;

	/// <summary>
	/// This is the full width of the lane area. The managers split it into equal lanes centred on
	/// zero, and TreeSpawnerScript uses half of it as a bound.
	/// </summary>
	[SerializeField] float gameFieldWidth;
	public float GameFieldWidth { get { return gameFieldWidth; } }

	int phase;
	List<MaskData> maskPool; // contains all 10 possible masks
	/// <summary>
	/// This is the draw pool for mask encounters. In phase 1 each spawned mask is removed from it
	/// and the chosen mask is added back, so the pool shrinks by the number of masks that were not
	/// chosen.
	/// </summary>
	List<MaskData> culledMaskPool;
	List<ImpressionData> impressionPool;
	List<ImpressionData> culledImpressionPool;
	public bool isMaskStage;

	/// <summary>
	/// Counts finished phase 2 encounters and is never reset.
	/// </summary>
	int phase2encounters;

	public static GameManager Instance { get; private set; }
	
	void Awake() {
		// Set in Awake so that it is assigned before any Start runs. A second GameManager would
		// overwrite it.
		Instance = this;
	}


	// Use this for initialization
	void Start () {	
		maskPool = new List<MaskData>();
		culledMaskPool = new List<MaskData>();
		impressionPool = new List<ImpressionData>();
		culledImpressionPool = new List<ImpressionData>();

		// The pools must be filled before ChangePhase(1), because UpdatePhase1 copies them into
		// the culled pools.
		CreateMasks();
		CreateImpressions();
		ChangePhase(1);

		// The list is static, so it survives the scene load in phase 3 and GameOverScreen can draw
		// the impressions chosen during play.
		GameOverScreen.finalImpressions = new List<Texture>();
	}
	
	public void AddMaskToCulledList(MaskData maskData) {
		culledMaskPool.Add(maskData);
	}

	/// <summary>
	/// The integer Random.Range excludes its upper bound, so the pool must be non-empty. Removal
	/// happens only in phase 1, and in other phases the same mask can be drawn for several lanes.
	/// </summary>
	public MaskData GetAndRemoveMaskDataFromPool() {
		int index = Random.Range(0, culledMaskPool.Count);
		Debug.Log(index);
		MaskData maskData = culledMaskPool[index];

		// no more culling in phase 3
		if (phase == 1) {
			culledMaskPool.RemoveAt(index);
		}
		
		return maskData;
	}

	/// <summary>
	/// Returns a random entry and leaves the pool unchanged, so one impression can fill more than
	/// one lane.
	/// </summary>
	public ImpressionData GetAndRemoveImpressionDataFromPool(){
		int index = Random.Range(0, culledImpressionPool.Count);
		ImpressionData impressionData = culledImpressionPool[index];

		return impressionData;
	}

	/// <summary>
	/// Values 1 and 2 each start a new coroutine, 3 loads the scene with build index 2, and 4 does
	/// nothing.
	/// </summary>
	void ChangePhase(int nextPhase) {
		phase = nextPhase;
		Debug.LogWarning("PHASE " + phase);
		switch (phase) {
		case 1:
			StartCoroutine(UpdatePhase1());
			break;
		case 2:
			StartCoroutine(UpdatePhase2());
			break;
		case 3:
			Application.LoadLevel(2);
			break;
		case 4:
			break;
		}
	}

	IEnumerator UpdatePhase1() {
		culledMaskPool.AddRange(maskPool);
		culledImpressionPool.AddRange(impressionPool);

		yield return new WaitForSeconds(1);

		// Worked example: the first encounter draws 2 masks and the chosen one comes back, so the
		// count goes 10 to 8 to 9. Later encounters draw 2 or 3, for example 9 to 7 to 8, then 8
		// to 5 to 6, then 6 to 4 to 5, and at 5 the loop ends.
		while(culledMaskPool.Count > 5) {
			// The count is 10 only before the first encounter, because it never climbs back
			// afterwards.
			bool isFirstMaskChoice = culledMaskPool.Count == 10;
			maskManager.SpawnMaskEncounter(isFirstMaskChoice, false);
			isMaskStage = true;

			// Checks about once per frame until a player collision makes MaskManager.SelectMask
			// set selectedMask.
			while(selectedMask == null) {
				yield return new WaitForSeconds(Time.deltaTime);
			}	

			impressionManager.SpawnImpressionEncounter(selectedMask, false);
			isMaskStage = false;

			while(selectedImpression == null) {
				yield return new WaitForSeconds(Time.deltaTime);
			}

			// The pairing is built only for the log output.
			EncounterData encounter = new EncounterData(selectedMask, selectedImpression);
			Debug.Log(encounter.ToString());
			
			// Clearing both selections makes the next pass's wait loops block again.
			ResetSelection();
		}
		ResetSelection();
		ChangePhase(2);
		yield return null;
	}

	IEnumerator UpdatePhase2() {
		yield return new WaitForSeconds(1);

		// The loop runs once, and isFirstMaskChoice is true, so this encounter always shows two
		// masks.
		while(phase2encounters < 1) {
			bool isFirstMaskChoice = phase2encounters == 0;
			maskManager.SpawnMaskEncounter(isFirstMaskChoice, false);
			isMaskStage = true;

			while(selectedMask == null) {
				yield return new WaitForSeconds(Time.deltaTime);
			}

			impressionManager.SpawnImpressionEncounter(selectedMask, false);
			isMaskStage = false;

			while(selectedImpression == null) {
				yield return new WaitForSeconds(Time.deltaTime);
			}
			
			ResetSelection();
			phase2encounters++;
		}
		
		ResetSelection();
		ChangePhase(3);
		yield return null;
	}

	/// <summary>
	/// Runs the same encounter cycle with the phase 3 flag passed to both managers, so each
	/// encounter spawns a single mask. It continues while the culled pool is non-empty and then
	/// moves to phase 4.
	/// </summary>
	IEnumerator UpdatePhase3() {
		yield return new WaitForSeconds(1);
		
		while(culledMaskPool.Count > 0) {
			bool isFirstMaskChoice = phase2encounters == 0;
			maskManager.SpawnMaskEncounter(isFirstMaskChoice, true);
			isMaskStage = true;
			
			while(selectedMask == null) {
				yield return new WaitForSeconds(Time.deltaTime);
			}	
			
			impressionManager.SpawnImpressionEncounter(selectedMask, true);
			isMaskStage = false;
			
			while(selectedImpression == null) {
				yield return new WaitForSeconds(Time.deltaTime);
			}
			
			ResetSelection();
		}

		ResetSelection();
		ChangePhase(4);
		yield return null;
	}

	void ResetSelection() {
		selectedMask = null;
		selectedImpression = null;
	}

	/// <summary>
	/// Each material name must match a material's name in MaskManager.materialList exactly, because
	/// GetMaskMaterial looks materials up by that name.
	/// </summary>
	void CreateMasks() {
		maskPool.Add(new MaskData("Anger", "Mask1_Anger"));
		maskPool.Add(new MaskData("Disgust", "Mask2_Disgust"));
		maskPool.Add(new MaskData("Enlightenment", "Mask3_Enlightenment"));
		maskPool.Add(new MaskData("Togetherness", "Mask4_Togetherness"));
		maskPool.Add(new MaskData("Happiness", "Mask5_Happiness"));
		maskPool.Add(new MaskData("Love", "Mask6_Love"));
		maskPool.Add(new MaskData("Action", "Mask7_Action"));
		maskPool.Add(new MaskData("Peace", "Mask8_Peace"));
		maskPool.Add(new MaskData("Sad", "Mask9_Sad"));
		maskPool.Add(new MaskData("Fear", "Mask10_Fear"));
	}
	
	void CreateImpressions() {
		// Creates 57 impressions named "1" to "57" with 1-based material indices.
		// ImpressionManager subtracts 1, so its materialList needs at least 57 entries.
		for(int i = 1; i < 58; i++) {
			impressionPool.Add(new ImpressionData(i.ToString(), i));
		}
	}
}
