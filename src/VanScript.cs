using UnityEngine;

public class VanScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Hitting the object named VanEnd removes it and flags Level1Manager.
	/// </summary>
	public void OnCollisionEnter (Collision col) {
		if (col.transform.name == "VanEnd") { 
					Destroy (col.transform.gameObject);
			Level1Manager.vanEnd = true;
				// The van itself is removed a second later.
				Invoke ("Kill", 1f);
				}
	}
	void Kill () {
			Destroy (this.gameObject);
		}
}
