/*
 * Each frame, orbits the sun and moon around this object's position about the world x axis at
 * speed degrees per second. It then resets their local rotation so that only their position
 * changes.
 */
using UnityEngine;

public class EnvironmentScript : MonoBehaviour {
    public GameObject sun;
    public GameObject moon;

    public float speed;
	
	// Update is called once per frame
    void Update()
    {
        sun.transform.RotateAround(transform.position, Vector3.right, Time.deltaTime * speed);
        sun.transform.localEulerAngles = new Vector3(0, 90, 0);
        moon.transform.RotateAround(transform.position, Vector3.right, Time.deltaTime * speed);
        moon.transform.localEulerAngles = new Vector3(0, 90, 0);
    }
}
