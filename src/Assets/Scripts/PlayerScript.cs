/*
 * Moves the player along z from the horizontal input during physics steps. It turns collisions
 * with the spawned collider clones into selections. Each selection goes to the mask or impression
 * whose spawned object is nearest to the player.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	
	[SerializeField] GameManager gameManager;
	[SerializeField] MaskManager maskManager;
	[SerializeField] ImpressionManager impressionManager;
	
	[SerializeField] bool isMoving;
	[SerializeField] float speedCoefficient;
	[SerializeField] float maxSpeed;

	void FixedUpdate () {
		Movement();
	}

	void OnCollisionEnter(Collision collision) {
		// Instantiate appends "(Clone)" to the prefab name, so these strings match the colliders
		// made by the spawners.
		if(collision.gameObject.name == "MaskCollider(Clone)") {
			Debug.Log("select mask in lane " + GetCurrentLaneForMask());
			maskManager.SelectMask(GetCurrentLaneForMask());
		}
		
		if(collision.gameObject.name == "ImpressionCollider(Clone)") {
			Debug.Log("select impression in lane " + GetCurrentLaneForImpression());
			impressionManager.SelectImpression(GetCurrentLaneForImpression());
		}
	}
	
	/// <summary>
	/// Returns the spawned mask closest to the player in 3D distance, or null when none are
	/// spawned. Ties keep the earlier entry.
	/// </summary>
	public MaskScript GetCurrentLaneForMask() {
		MaskScript nearestLane = null;
		float distanceToNearestLane = float.PositiveInfinity;
		
		foreach(MaskScript maskScript in maskManager.currentMasks) {
			if(Vector3.Distance(maskScript.transform.position, gameObject.transform.position) < distanceToNearestLane) {
				distanceToNearestLane = Vector3.Distance(maskScript.transform.position, gameObject.transform.position);
				nearestLane = maskScript;
			}
		}
		
		return nearestLane;
	}
	
	/// <summary>
	/// Same nearest-lane search over the spawned impressions.
	/// </summary>
	public ImpressionScript GetCurrentLaneForImpression() {
		ImpressionScript nearestLane = null;
		float distanceToNearestLane = float.PositiveInfinity;
		
		foreach(ImpressionScript impressionScript in impressionManager.currentImpressions) {
			if(Vector3.Distance(impressionScript.transform.position, gameObject.transform.position) < distanceToNearestLane) {
				distanceToNearestLane = Vector3.Distance(impressionScript.transform.position, gameObject.transform.position);
				nearestLane = impressionScript;
			}
		}
		
		return nearestLane;
	}
	
	void Movement() {
		// Nothing moves unless isMoving is set, since the flag is only serialized.
		if(isMoving) {
			float horizontal = Input.GetAxis("Horizontal");
			rigidbody.AddForce(new Vector3(0, 0, horizontal * speedCoefficient));
			
			if(horizontal > 0) {
				rigidbody.velocity = new Vector3(0, 0, Mathf.Min(-maxSpeed, rigidbody.velocity.z));
			} else if(horizontal < 0) {
				rigidbody.velocity = new Vector3(0, 0, Mathf.Max(maxSpeed, rigidbody.velocity.z));
			} else {
				// With no input, velocity moves 25 percent toward zero each physics step. For
				// example, a z velocity of 4 becomes 3.
				rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, 0.25f);
			}
		}
	}
}
