using UnityEngine;

public class ParkArea : MonoBehaviour {
public int parkArea;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Only objects tagged PlayerVan count; parkArea 1 sets stage 3 and parkArea 2 sets stage 4.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if(col.transform.tag =="PlayerVan" && parkArea == 1) {
			Debug.Log("Parked");
			Level1Manager.mission1Stage = 3;

						}
		if(col.transform.tag =="PlayerVan" && parkArea == 2) {
			Debug.Log("Parked");
			Level1Manager.mission1Stage = 4;

		}
	}
}
