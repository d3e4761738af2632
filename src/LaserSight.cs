using UnityEngine;

public class LaserSight : MonoBehaviour {
	public LineRenderer lineRenderer;
	// Use this for initialization
	void Start () {
		lineRenderer = GetComponent<LineRenderer>();
	
	}
	
	// Update is called once per frame
	void Update () {
		// Point 1 is pushed 1000 units along z, in whatever space the renderer uses.
		lineRenderer.SetPosition(1, new Vector3(0, 0, 1000));
	
	}
}
