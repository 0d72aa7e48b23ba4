/*
 * Maps the world object's z rotation to one of 16 sections and switches its RotateMovement speed
 * while the mouse button is held.
 */
using UnityEngine;

public class WorldManager : MonoBehaviour {

	int section;
	public int Section {
		get { return section; }
	}

	// Update is called once per frame
	void Update () {
		// The angle lies in [0, 360), so section runs from 0 to 15. For example, 100 degrees gives
		// 4.44, which becomes 4.
		section = (int)(transform.localEulerAngles.z / 360 * 16);
		
		
		if(Input.GetMouseButtonDown(0)) {
			// Pressing the mouse button sets the rotation speed to 100, and releasing it sets the
			// speed to 10.
			GetComponent<RotateMovement>().Speed = 100;
		}

		if(Input.GetMouseButtonUp(0)) {
			GetComponent<RotateMovement>().Speed = 10;
		}
	}

}
