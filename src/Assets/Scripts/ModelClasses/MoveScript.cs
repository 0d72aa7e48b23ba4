/*
 * Eases the object's position toward a target. Each step covers speed*deltaTime of the remaining
 * distance, so speed 10 at 0.02 s moves 20 percent. Vector3.Lerp clamps that factor at 1. Within
 * 0.01 units the object snaps to the target and the component removes itself.
 */
using UnityEngine;
using System.Collections;

public class MoveScript : MonoBehaviour {

	Vector3 targetPosition;
	float speed;

	public void MoveTo(Vector3 targetPosition, float speed) {
		this.targetPosition = targetPosition;
		this.speed = speed;
		StartCoroutine(MoveCoroutine());
	}

	IEnumerator MoveCoroutine() {
		while(Vector3.Distance(transform.position, targetPosition) > 0.01f) {
			transform.position = Vector3.Lerp(transform.position, targetPosition, speed * Time.deltaTime);
			yield return new WaitForSeconds(Time.deltaTime);
		}

		transform.position = targetPosition;
		Destroy(this);
		yield return null;
	}
}
