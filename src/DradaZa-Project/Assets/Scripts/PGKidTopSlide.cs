/*
 * A kid at the top of a slide falls under physics when triggered. If every dependent is already
 * happy, it becomes happy and triggers parentDependent; otherwise it is made unhappy, its mood is
 * zeroed, and one follower is removed. When it stops touching the object named kidBotSlideName, it
 * triggers that object and starts walking on the NavMesh. While walking unhappy, Update leads it
 * through failDestination, then it is frozen back at topSlideTransform, ready for another trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class PGKidTopSlide : MonoBehaviour, IMoodyBehaviorable {

    [SerializeField] bool isMoving;
    NavMeshAgent navAgent;
    Animator anim;

    public GameObject parentDependent;

    [SerializeField] int pathIndex;

    Quaternion origRotation;

    public Transform[] successDestination;
    public Transform[] failDestination;

    public Transform topSlideTransform;

    public MoodyBystander[] dependents;

    public string kidBotSlideName;
    public string animHappyName;

    // Use this for initialization
    void Start () {
        // The kid starts with physics and the nav agent off, so it holds its place at the top
        // until triggered.
        this.GetComponent<Collider>().isTrigger = false;
        this.GetComponent<Rigidbody>().useGravity = false;
        this.navAgent = this.GetComponent<NavMeshAgent>();
        this.navAgent.enabled = false;
        this.GetComponent<Rigidbody>().isKinematic = true;
        origRotation = this.transform.rotation;
        Debug.Log(this.failDestination.Length);
	}
		
	// Update is called once per frame
	void Update () {
        if (this.isMoving)
        {
            Debug.Log(this.GetComponent<NavMeshAgent>().enabled);
            if (!this.GetComponent<MoodyBystander>().Is_Happy)
            {
                Debug.Log("Failed Nav");
                this.FailedNavPath();
            }
        }
    }

    public void TriggerBehavior()
    {
        int numHappy = 0;
        // Restores the saved rotation before gravity takes over, so the fall starts upright.
        this.transform.rotation = origRotation;
        this.GetComponent<Rigidbody>().useGravity = true;
        this.GetComponent<Rigidbody>().isKinematic = false;
        for (int i = 0; i < dependents.Length; i++)
        {
            if (this.dependents[i].Is_Happy)
                numHappy++;
        }

        // With an empty dependents array, 0 == 0, so the kid counts as happy.
        if(numHappy == dependents.Length)
        {
            this.GetComponent<MoodyBystander>().Is_Happy = true;
            this.parentDependent.GetComponent<IMoodyBehaviorable>().TriggerBehavior();
        }
        else
        {
            this.GetComponent<MoodyBystander>().Is_Happy = false;
            this.GetComponent<MoodyBystander>().Mood_Value = 0;
            // The decrement has no lower bound.
            GameControl.instance.Follower_Count--;
        }
    }

    void FailedNavPath()
    {
        if (pathIndex < failDestination.Length)
        {
            // The destination is reissued every frame, and the index only advances once the kid is
            // within 0.5 units of the current waypoint.
            this.navAgent.SetDestination(failDestination[this.pathIndex].position);
            if (Vector3.Distance(this.transform.position, failDestination[this.pathIndex].position) < .5f)
            {
                pathIndex++;
            }
        }




            // After the last waypoint, the index is reset, nav and physics are switched off, and
            // the kid is snapped to the top of the slide.
            if (this.pathIndex == failDestination.Length)
            {
                this.pathIndex = 0;
                this.isMoving = false;
                this.GetComponent<NavMeshAgent>().enabled = false;
                this.GetComponent<Rigidbody>().useGravity = false;
                this.GetComponent<Rigidbody>().isKinematic = true;
                this.transform.position = topSlideTransform.position;
                this.transform.rotation = topSlideTransform.rotation;
            }

        
    }

    void SuccessNavPath()
    {

    }

    void OnCollisionExit(Collision col)
    {
        // The rotation is reset on leaving any collider, not just the bottom-slide object.
        this.transform.rotation = origRotation;
        if (col.gameObject.name == this.kidBotSlideName)
        {
            col.gameObject.GetComponent<IMoodyBehaviorable>().TriggerBehavior();


        // Walking only begins after contact with the named bottom-slide object ends.
        this.navAgent.enabled = true;
        this.isMoving = true;
        }
        
    }
}
