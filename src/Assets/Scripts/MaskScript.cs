using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the MaskData of a spawned mask and handles its material, its shrink after being chosen,
/// and its delayed destruction.
/// </summary>
public class MaskScript : MonoBehaviour {

	MaskData maskData;

	public MaskData MaskData {
		get { return maskData; }
		set { maskData = value; }
	}

	public void SetMaterialTo(Material material) {
		renderer.material = material;
	}
	
	public void DestroyColliderAndScaleDown(Transform playerTransform) {
		Destroy(collider);
		ScaleScript scaleScript = gameObject.AddComponent<ScaleScript>();
		// Adds a ScaleScript that eases the mask to half its current scale at speed 10.
		// ScaleScript removes itself when it is done.
		scaleScript.ScaleTo(transform.localScale/2f, 10f);
	}

	public void DestroyInShortTime() {
		Debug.Log("DESTROY THIS MASK " + maskData.ToString());
		StartCoroutine(DestroyMe(2));
	}

	public void DestoryInLongTime() {
		StartCoroutine(DestroyMe(6));
	}
	
	/// <summary>
	/// The timer stops if the object is deactivated first, because coroutines halt with their
	/// GameObject.
	/// </summary>
	IEnumerator DestroyMe(float time) {
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
    }
}
