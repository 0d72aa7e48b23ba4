/*
 * Holds a mask's display name, the material name used for lookup in MaskManager, and a tally
 * counter that starts at zero.
 */
using UnityEngine;

public class MaskData {

	int tally;
	string textName;
	string materialName;

	public MaskData (string textName, string materialName) {
		this.textName = textName;
		this.materialName = materialName;
		this.tally = 0;
	}

	public int Tally {
		get { return tally; }
		set { tally = value; }
	}

	public string GetMaterialName() {
		return materialName;
	}

	public override string ToString() {
		return "mask_" + textName;
	}
}
