/*
 * Eases localScale toward a target the same way. For example, scaling from 1 to 0.5 at speed 10
 * with a 0.02 s step gives 0.9 first. Within 0.01 the scale snaps to the target and the component
 * removes itself.
 */
using UnityEngine;
using System.Collections;

public class ScaleScript : MonoBehaviour {

	Vector3 targetScale;
	float speed;
	
	public void ScaleTo(Vector3 targetScale, float speed) {
		this.targetScale = targetScale;
		this.speed = speed;
		StartCoroutine(ScaleCoroutine());
	}
	
	IEnumerator ScaleCoroutine() {
		while(Vector3.Distance(transform.localScale, targetScale) > 0.01f) {
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, speed * Time.deltaTime);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		transform.localScale = targetScale;
		Destroy(this);
		yield return null;
	}
}
