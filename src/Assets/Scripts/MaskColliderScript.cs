/*
 * Logs the name of every object that enters this trigger.
 */
using UnityEngine;

public class MaskColliderScript : MonoBehaviour {

	void OnTriggerEnter(Collider collider) {
		Debug.Log(collider.gameObject.name);
	}
}
