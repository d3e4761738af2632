using UnityEngine;

public class VehicleCollider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider col)
    {
        if (col.transform.tag == "Vehicle")
        {
            Debug.Log("Vehicle: " + col.transform.root.name);
            GameManager.vehicle = col.transform.root.gameObject;
            col.transform.root.tag = "Player";
        }
        
        // Only instantiated copies match, because Unity appends "(Clone)" to their names.
        if(col.transform.name == "Money(Clone)")
        {
            Debug.Log("Monies");
            GameManager.money += col.transform.GetComponent<MoneyScript>().moneyValue;
            // The balance is saved on every pickup, so it survives the app closing.
            PlayerPrefs.SetInt("Money", GameManager.money);
            // Destroy waits for the frame's end, so the collider goes off now and no later physics
            // step of this frame adds its value again.
            col.enabled = false;
            Destroy(col.transform.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Only the current ride leaving the trigger has its root retagged "Vehicle" and clears the
        // ride; anything else that leaves keeps its tag.
        if (col.transform.root.gameObject == GameManager.vehicle)
        {
            col.transform.root.tag = "Vehicle";
            GameManager.vehicle = null;
        }
    }
}
