/*
 * Drives a bystander with a NavMeshAgent that stays disabled until TriggerBehavior. A trigger away
 * from failDestination sends it back there; a trigger while it is already on that point makes it
 * happy and sends it to successDestination instead. Update keeps steering toward whichever target
 * the happy flag selects and turns the agent off on arrival within 0.1 units.
 */
using UnityEngine;
using UnityEngine.AI;

public class PGKidBotSlide : MonoBehaviour, IMoodyBehaviorable {

    [SerializeField] bool isMoving;

    [SerializeField] Transform originalTrans;

    NavMeshAgent navAgent;
    Animator anim;

    public string animHappyName;
    public Transform failDestination;
    public Transform successDestination;

    // Use this for initialization
    void Start() {
        this.GetComponent<Collider>().isTrigger = false;
        this.navAgent = this.GetComponent<NavMeshAgent>();
        this.navAgent.enabled = false;
        // originalTrans refers to the same transform as failDestination, so the return point
        // follows that transform.
        this.originalTrans = this.failDestination;
    }
	
	// Update is called once per frame
	void Update () {
        if (this.isMoving)
        {

            if (this.GetComponent<MoodyBystander>().Is_Happy)
            {
                this.SuccessNavPath();
            }
            else
            {
                this.FailedNavPath();
            }
        }
    }

    public void TriggerBehavior()
    {
        this.transform.rotation = originalTrans.rotation;
        this.navAgent.enabled = true;
        // Any distance above zero counts as displaced, so only an exact position match takes the
        // happy branch.
        if (Vector3.Distance(this.transform.position, originalTrans.position) > 0)
        {
            this.isMoving = true;
            Debug.Log("BUMPED");
        }
        else
        {
            this.GetComponent<Collider>().isTrigger = true;
            this.GetComponent<MoodyBystander>().Is_Happy = true;
            this.isMoving = true;
        }
    }

    void FailedNavPath()
    {
        this.navAgent.SetDestination(originalTrans.position);
        if (Vector3.Distance(this.transform.position, originalTrans.position) < .1f)
        {
            this.isMoving = false;
            this.navAgent.enabled = false;
        }
    }

    void SuccessNavPath()
    {
        this.navAgent.SetDestination(successDestination.position);
        if (Vector3.Distance(this.transform.position, successDestination.position) < .1f)
        {
            this.isMoving = false;
            this.navAgent.enabled = false;
        }
    }
}
