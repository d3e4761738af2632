/*
 * Drives one walking character's animation and movement each physics step from its public flags.
 * When stationary it stands still; otherwise it walks at 1.2; once hit it runs from target at 3.
 * Other code sets gotHit, and the next FixedUpdate turns that into hitByBullet, counts the hit and
 * plays a random damage reaction. After a second hit the character is marked dead, and Death runs
 * once, guarded by died. The remaining methods only set Animator parameters for poses.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ActionsGirl : MonoBehaviour
{
/*Chacracter Animation S*/
    private const int countOfDamageAnimations = 3;

    private Animator animator;
    public bool normal;
    public bool hitByBullet;
    public bool dead;
    public float characterSpeed;
    public Transform target;
    public int hits;
    public bool stationary;
    public bool gotHit;
    /// <summary>
    /// Set by Death, so the death trigger and the money spawn happen only once even though dead
    /// stays true.
    /// </summary>
    public bool died;
    public GameObject moneyClone;
    public GameObject moneyPrefab;


    /// <summary>
    /// Starts at -1, so the first Damage call accepts any of the three clips.
    /// </summary>
    private int lastDamageAnimation = -1;

    void Awake()
    {
        animator = GetComponent<Animator>();
		normal = true;
    }

    void FixedUpdate()
    {
		if (stationary && !dead && !hitByBullet)
		{
			Stay();
			characterSpeed = 0;
        }
		else if (!hitByBullet && !dead && !stationary)
		{
			characterSpeed = 1.2f;
			Walk();
		}
		else if (hitByBullet && !dead)
		{
			Run();
			characterSpeed = 3;
            var targetPosition = target.position;
            targetPosition.y = 0;
            // Looks from the target toward this character, so the forward movement below carries
            // it away from the target.
            this.transform.rotation = Quaternion.LookRotation(transform.position - targetPosition);

        }

        // The first hit makes hits 1 and the second makes it 2, so the character dies on the step
        // after its second hit.
        if (hits > 1)
        {
            dead = true;
        }

        if (dead && !died)
        {
            Death();
        }

        if (!dead)
        {
			// Translate moves in local space, so forward follows the current rotation, and
			// deltaTime makes characterSpeed a per-second rate.
			this.transform.Translate(Vector3.forward*characterSpeed*Time.deltaTime);
		}

        // This is handled after the death check, so a hit counted here only sets dead on the next
        // step.
        if (gotHit)
        {
            gotHit = false;
            hitByBullet = true;
            hits++;
            Damage();
            Debug.Log("GotHit" + transform.name);

        }
    }

	public void Stay()
	{
		animator.SetBool("Aiming", false);
		animator.SetFloat("Speed", 0);
	}

	public void Walk()
	{
		animator.SetBool("Aiming", false);
		animator.SetFloat("Speed", 0.5f);
	}

	public void Run()
	{
		animator.SetBool("Aiming", false);
		animator.SetFloat("Speed", 1);
	}

    public void Attack()
    {
        Aiming();
        animator.SetTrigger("Attack");
    }

    public void Death()
    {
        died = true;
        animator.SetTrigger("Death");
        transform.GetComponent<Rigidbody>().isKinematic=true;
        transform.GetComponent<Collider>().enabled = false;

        var position = this.transform.position;
        position.y += 1;
        moneyClone = Instantiate(moneyPrefab,position, transform.rotation) as GameObject;
    }

    /*
     * This method shows the way the character react 
     * when it gets a hit 
     */
    public void Damage()
    {
        // Skips the reaction once the base layer is already playing the Death state.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Death"))
        {
            return;
        }
        int randomDamageAnimation = Random.Range(0, countOfDamageAnimations);
        // Rerolls until the value differs from the previous clip, so the same reaction never plays
        // twice in a row.
        while (randomDamageAnimation == lastDamageAnimation)
        {
            randomDamageAnimation = Random.Range(0, countOfDamageAnimations);
        }
        lastDamageAnimation = randomDamageAnimation;

        animator.SetInteger("DamageID", randomDamageAnimation);
        animator.SetTrigger("Damage");
    }

    /*
     * Character Jump 
     */
    public void Jump()
    {
        animator.SetBool("Squat", false);
        animator.SetFloat("Speed", 0);
        animator.SetBool("Aiming", false);
        animator.SetTrigger("Jump");
    }

    /*
     * Character aims 
     */
    public void Aiming()
    {
        animator.SetBool("Squat", false);
        animator.SetFloat("Speed", 0);
        animator.SetBool("Aiming", true);
    }

    /*
     * Toggles the squat pose 
     */
    public void Sitting()
    {
        // Flips the current Squat value, so repeated calls alternate between squatting and
        // standing.
        animator.SetBool("Squat", !animator.GetBool("Squat"));
        animator.SetBool("Aiming", false);
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.transform.name == "CharacterTurnUp")
        {
            Debug.Log("Turning");
            var rotation = transform.localRotation;
            rotation.y = 0;
            transform.localRotation = rotation;
        }
    }

    public static void Hit()
    {
        Debug.Log("GirlHit");
    }
}
