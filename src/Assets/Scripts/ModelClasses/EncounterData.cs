/*
 * Pairs a chosen mask with a chosen impression. ToString gives text such as "mask_Anger plus
 * impression_12".
 */
using UnityEngine;

public class EncounterData {

	MaskData selectedMask;
	ImpressionData selectedImpression;

	public EncounterData (MaskData selectedMask, ImpressionData selectedImpression) {
		this.selectedMask = selectedMask;
		this.selectedImpression = selectedImpression;
	}

	public override string ToString() {
		return selectedMask.ToString() + " plus " + selectedImpression.ToString();
	}

}
