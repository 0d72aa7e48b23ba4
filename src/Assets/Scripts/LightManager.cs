/*
 * Each frame, turns on five consecutive lights chosen from the world section and turns off the
 * rest. Every active light takes the intensity at its own index in a 16-entry table.
 */
using UnityEngine;

public class LightManager : MonoBehaviour {

	[SerializeField] WorldManager worldManager;
	[SerializeField] Light[] lights;

	float[] lightIntensities = { 0.25f, 0.375f, 0.5f, 0.625f, 0.75f, 0.875f, 1, 0.875f, 0.75f, 0.625f, 0.5f, 0.375f, 0.25f, 0.125f, 0, 0.125f};
	
	// Update is called once per frame
	void Update () {
		// For example, section 4 gives lights 9 to 13. Section 15 gives center -2, which wraps to
		// 14, so the lights are 14, 15, 0, 1 and 2.
		int center = WrapSectionNumber(13 - worldManager.Section);
		int left1 = WrapSectionNumber(center + 1);
		int right1 = WrapSectionNumber(center + 2);
		int left2 = WrapSectionNumber(center + 3);
		int right2 = WrapSectionNumber(center + 4);
		
		for(int i = 0; i < lights.Length; i++) {
			if(i == center || i == left1 || i == right1 || i == left2 || i == right2) {
				lights[i].gameObject.SetActive(true);
				lights[i].intensity = lightIntensities[i];
			} else {
				lights[i].gameObject.SetActive(false);
			}
		}
	}

	int WrapSectionNumber(int section) {
		// Adding 16 before the second modulo maps negative remainders into 0 to 15. For example,
		// -2 % 16 is -2, and (-2 + 16) % 16 is 14.
		return ((section % 16) + 16) % 16;
	}
}
