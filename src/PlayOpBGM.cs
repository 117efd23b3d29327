using UnityEngine;

/// <summary>
/// Holds the two opening clips per gender; it has no behaviour of its own.
/// </summary>
public class PlayOpBGM : MonoBehaviour {
	public AudioClip opBoyclip; 
	public AudioClip opGirlclip; 
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
