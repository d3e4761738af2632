using UnityEngine;

public class MoneyScript : MonoBehaviour {
	public int moneyValue;
	// Use this for initialization
	void Start () {
		// The int overload excludes the maximum, so values run from 10 to 199.
		moneyValue = Random.Range (10, 200);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
