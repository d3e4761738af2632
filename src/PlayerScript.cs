/*
 * Drives rifle aiming and firing. RifleOn and RifleOff toggle aiming, Shooting and StopShooting
 * toggle the trigger, and LateUpdate turns those flags into crosshair placement, camera zoom and
 * raycast shots. The Crosshair and Endpoint objects are found by name in Start and kept in static
 * fields. A shot fires only while aiming and shooting with no shot in progress. ShotReset clears
 * that flag 0.2 seconds later, so holding the trigger fires about five shots a second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerScript : MonoBehaviour {
	Animator animator;
	public GameObject pistol01;
	public GameObject rifleAK47;
	public GameObject rifleSkorpion;
	public GameObject rifleBulletSpawnPoint;
	public GameObject pistolBulletSpawnPoint;
	public GameObject bulletSoundClone;
	public GameObject bulletSoundPrefab;
	public float bulletSpeed;
	public GameObject bulletHoleClone;
	public GameObject bulletHolePrefab;
	RaycastHit bulletHit;
	public static bool aimingToShoot;
	public bool shooting;
	public bool shotInProgress;
	public static Transform crosshair;
	public static Transform endPoint;
	public Camera playerCamera;
	public float camZoomSpeed;
	public float h;
	public float v;
	public float horizontalSpeed;
	public float verticalSpeed;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		aimingToShoot = false;
		crosshair = GameObject.Find("Crosshair").transform;
		endPoint = GameObject.Find("Endpoint").transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (aimingToShoot) {
			crosshair.GetComponent<Renderer>().enabled = true;
						bool hit = false;
						RaycastHit hitCh = new RaycastHit ();
						// Probes 20 units ahead of the pistol spawn point. A hit puts the
						// crosshair on the surface; otherwise it falls back to the floating
						// endpoint.
						hit = Physics.Raycast (pistolBulletSpawnPoint.transform.position, pistolBulletSpawnPoint.transform.forward, out hitCh, 20);
						h = CrossPlatformInputManager.GetAxis ("Mouse X");
						v = CrossPlatformInputManager.GetAxis ("Mouse Y");
						Vector3 crosshairPoint = hitCh.point;
						// Mouse Y is multiplied by a negative factor, so with a positive
						// verticalSpeed, moving the mouse up lowers the point. Both shifts scale
						// with deltaTime.
						crosshairPoint.y += v * -verticalSpeed * Time.deltaTime;
						crosshairPoint.x += h * horizontalSpeed * Time.deltaTime;
						hitCh.point = crosshairPoint;
						Vector3 endPointPosition = endPoint.position;
						endPointPosition.y += v * -verticalSpeed * Time.deltaTime;
						endPointPosition.x += h * horizontalSpeed * Time.deltaTime;
			endPoint.position = endPointPosition;
						if (hit) {
								crosshair.position = hitCh.point;
						} else {
								crosshair.position = endPoint.position;
						}
						// Zooms toward a field of view of 25 while aiming and back toward 50 when
						// not. The check runs before each step, so the last step can overshoot the
						// limit.
						if (playerCamera.fieldOfView > 25) {
								playerCamera.fieldOfView -= camZoomSpeed * Time.deltaTime;
						}

				} else {
						crosshair.GetComponent<Renderer>().enabled = false;
						if (playerCamera.fieldOfView < 50) {
								playerCamera.fieldOfView += camZoomSpeed * Time.deltaTime;
						}

				}
				if (shooting == true && aimingToShoot == true && shotInProgress == false) {
						shotInProgress = true;
		
			Vector3 fwd = pistolBulletSpawnPoint.transform.TransformDirection (Vector3.forward);
			// The shot ray reaches 100 units, farther than the 20-unit crosshair probe.
			if (Physics.Raycast(pistolBulletSpawnPoint.transform.position, fwd, out bulletHit, 100)) {
				print("There is something in front of the object!" + bulletHit.transform.name);
				if(bulletHit.transform.tag == "Enemy") { 
					bulletHit.transform.gameObject.GetComponent<ActionsGirl>().gotHit = true;   

				}
				else {
				// Turns the hole's up axis to the surface normal and parents the hole to the hit
				// object, so it moves with that object.
				var bulletRotation = Quaternion.FromToRotation (Vector3.up, bulletHit.normal);
						bulletHoleClone = Instantiate (bulletHolePrefab, bulletHit.point, bulletRotation) as GameObject;
				bulletHoleClone.transform.parent = bulletHit.transform;

					}
		
				}
							// Animation and sound play whether or not the ray hit anything.
							animator.SetBool ("RifleShoot", true);
								bulletSoundClone = Instantiate (bulletSoundPrefab, rifleBulletSpawnPoint.transform.position, rifleBulletSpawnPoint.transform.rotation) as GameObject;
								Invoke ("ShotReset", 0.2f);
				}

	}
	public void RifleOn() {
		animator.SetBool ("Rifle", true);
		rifleSkorpion.SetActive (true);
		aimingToShoot = true;
	}

	public void RifleOff() {
		animator.SetBool ("Rifle", false);
		rifleSkorpion.SetActive (false);
		aimingToShoot = false;
	}
	public void Shooting() {
		shooting = true;
	}
	public void StopShooting() {
		shooting = false;
		animator.SetBool ("RifleShoot", false);

	}

	void ShotReset() {
		shotInProgress = false;
	}

}
