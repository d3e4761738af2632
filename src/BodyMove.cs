/*
 * Once PlayerScript reports aiming held for over one second, each LateUpdate turns this object
 * along the rifle spawn point's forward direction, or, when a 100-unit raycast along it hits
 * nothing, toward PlayerScript's end point minus xOffset and yOffset.
 */
using UnityEngine;
public class BodyMove : MonoBehaviour
{
	public RaycastHit hit;
	public Ray ray;
	public float dist = 100f;
	public GameObject rifleSpawnPoint;
	public float timer;
	public bool bodyMove;
	public float xOffset;
	public float yOffset;
	public float aimingZ = 0.3f;
	public float aimingX = 358.7f;
	public float aimingY =5.36f;
	public float point = 100f;

	public Transform cam;
	void Start (){
		cam = GameObject.FindGameObjectWithTag ("MainCamera").transform;
	}
	void LateUpdate () {
		if (PlayerScript.aimingToShoot) {
			// Releasing aim resets timer, so the one-second delay restarts on every new aim.
			timer+=1*Time.deltaTime;
			if (timer > 1f) {
				bodyMove=true;
			}
		} else {
			bodyMove = false;
			timer = 0;
		}
		//this movement is for head to follow the bullet direction
		if (bodyMove) {
			Vector3 fwd = rifleSpawnPoint.transform.TransformDirection (Vector3.forward);

			if (Physics.Raycast (rifleSpawnPoint.transform.position, fwd, out hit, 100f)) {
				transform.LookAt (transform.position + fwd);
			} else {
				Vector3 endPos;
				endPos = PlayerScript.endPoint.position;
				endPos = new Vector3 (endPos.x - xOffset, endPos.y - yOffset, endPos.z);
				transform.LookAt (endPos);
			}
		}
		
	}
	

}
