using UnityEngine;

public class RotateMovement : MonoBehaviour {

	[SerializeField]
	float speed;

	public float Speed {
		get { return speed; }
		set { speed = value; }
	}

	// Update is called once per frame
	void Update () {
		// Rotates about the z axis through the world origin at speed degrees per second.
		transform.RotateAround(Vector3.zero, Vector3.forward, speed * Time.deltaTime);
	}
}
