/*
 * Holds an impression's display name and its 1-based index into ImpressionManager's material list.
 */
using UnityEngine;

public class ImpressionData {

	int materialIndex;
	string textName;

	public ImpressionData (string textName, int materialIndex) {
		this.textName = textName;
		this.materialIndex = materialIndex;
	}

	public int MaterialIndex {
		get { return materialIndex; }
	}

	public override string ToString() {
		return "impression_" + textName;
	}
}
