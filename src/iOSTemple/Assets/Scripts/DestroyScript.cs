/*
 * Destroys its GameObject 15 seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyScript : MonoBehaviour {
   
	// Use this for initialization
	void Start () {
	    StartCoroutine(DestoryObject());
	}
	
	IEnumerator DestoryObject () {
        yield return new WaitForSeconds(15);
        Destroy(gameObject);
    }
}
