using UnityEngine;
public class WaterCollide : MonoBehaviour
{
    /*Colision Detector*/
	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision col)
    {
        Debug.Log(col.transform.tag);
        Debug.Log(col.transform.name);
        // Only an object tagged Player ends the round; every other contact is merely logged.
        if (col.transform.tag == "Player")
        {
            Debug.Log("WaterHit");
            GameManager.gameOver = true;
        }
    }

}
