using UnityEngine;

public class MiniMap : MonoBehaviour {
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		var targetPosition = target.transform.position;
		// Follows the target in x and z at a fixed height of 50.
		targetPosition.y = 50;
		transform.position = targetPosition;
	}
}
