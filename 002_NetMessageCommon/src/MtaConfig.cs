/*
 * A Unity component whose Start and Update hooks do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public sealed class MtaConfig : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
