/*
 * Empty MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class KeenLib : MonoBehaviour {
	void Start () {
	
	}

    void Update()
    {
    }
}
