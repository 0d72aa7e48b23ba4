using UnityEngine;

/// <summary>
/// Plays the assigned source once when the scene starts.
/// </summary>
public class SoundManager : MonoBehaviour {
    public AudioSource audioSource;

	// Use this for initialization
	void Start () {
        audioSource.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
