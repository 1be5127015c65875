/*
 * Once triggered, the kid bobs up and down and replays its happy animation and bubble every frame.
 * Before that, the idle animation occasionally restarts. TriggerBehavior only sets the flag, and
 * nothing here clears it.
 */
using UnityEngine;

public class PGKidHopping : MonoBehaviour, IMoodyBehaviorable {

    [SerializeField] bool triggered;

    float hopHeight = 5;

    void Update()
    {
        if (this.triggered)
        {
            // hopHeight steps 4.5, 4, … -4.5 before resetting to 5. Each step moves y by
            // hopHeight/20, and the steps sum to zero, so each 19-frame hop returns to its start
            // height.
            this.hopHeight -= .5f;

            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + (this.hopHeight / 20), this.transform.position.z);

            if (this.hopHeight <= -4.5f)
                this.hopHeight = 5;

            this.transform.GetChild(0).gameObject.GetComponent<Animator>().SetBool("isHappy", true);
            this.transform.GetChild(2).gameObject.GetComponent<NPCPlayerComicBubble>().PlayHappyBubble();
        }
        else
        {
            // The integer range excludes 500, giving a 1-in-500 chance per frame.
            if (Random.Range(0, 500) == 0)
            {
                this.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("Idle", -1, 0f);
            }
        }
    }

    public void TriggerBehavior()
    {
        this.triggered = true;
        print(this.gameObject.name + " is triggered");
    }
}
