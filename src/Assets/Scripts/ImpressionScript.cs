/*
 * Holds the ImpressionData of a spawned impression and destroys the object after a delay of 2 or 6
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class ImpressionScript : MonoBehaviour {

	ImpressionData impressionData;

	public ImpressionData ImpressionData {
		get { return impressionData;}
		set { impressionData = value; }
	}

	public void SetMaterialTo(Material material) {
		renderer.material = material;
	}

	public void DestroyInShortTime() {
		StartCoroutine(DestroyMe(2));
	}

	public void DestoryInLongTime() {
		StartCoroutine(DestroyMe(6));
	}

	IEnumerator DestroyMe(float time) {
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
    }
}
