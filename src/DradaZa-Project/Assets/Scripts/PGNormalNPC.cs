/*
 * Sets its collider to a trigger at start; when triggered, marks the bystander happy and shows its
 * happy speech bubble.
 */
using UnityEngine;

public class PGNormalNPC : MonoBehaviour, IMoodyBehaviorable{

    Animator anim;
    public string animHappyName;
	// Use this for initialization
	void Start () {
        this.GetComponent<Collider>().isTrigger = true;
	}

    public void TriggerBehavior()
    {
        this.GetComponent<MoodyBystander>().Is_Happy = true;
        this.GetComponent<NPCPlayerComicBubble>().PlayHappyBubble();
    }
}
