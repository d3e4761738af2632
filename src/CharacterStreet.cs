using UnityEngine;

/// <summary>
/// Holds a target transform set in the Inspector; Start and Update do nothing.
/// </summary>
public class CharacterStreet : MonoBehaviour {
	public Transform characterTarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
