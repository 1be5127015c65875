using System.Collections.Generic;
using UnityEngine;

public class PlayerCollider : MonoBehaviour {

    [SerializeField] private int followers = 2;
    private List<GameObject> currentCollisions;

    // Use this for initialization
    void Start() {
        currentCollisions = new List<GameObject>();
    }

    // Update is called once per frame
    void Update() {
    }

    void OnTriggerStay(Collider col)
    {
        GameObject go = col.gameObject;
        //if currently colliding with NPC and is waving
        if (go.tag == "NPC")
        {
            if (this.gameObject.GetComponent<PlayerWave>().waving)
            {
                go.GetComponent<MoodyBystander>().UpdateMood(this.followers);
            }

            if (go.GetComponent<MoodyBystander>().Is_Happy)
            {
                go.GetComponent<IMoodyBehaviorable>().TriggerBehavior();
            }
        }

    }
}
