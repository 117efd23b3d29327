/*
 * Loads the Story scene as soon as this object starts.
 */
using UnityEngine;

public class InitialMgr : MonoBehaviour {

    void Start () 
    {
        Application.LoadLevel("Story");
    }

  
	void Update () {

	}
}
