/*
 * On the first trigger only, asks the object named pw_swingset to move this NPC onto its right
 * swing; later triggers just log.
 */
using UnityEngine;

public class PGBoySwingRight : MonoBehaviour, IMoodyBehaviorable {

    [SerializeField] bool triggered;

    float hopHeight = 5;

    public void TriggerBehavior()
    {
        if (!this.triggered)
        {
            GameObject.Find("pw_swingset").GetComponent<SwingSet>().MoveNPCToRightSwing();
        }
        this.triggered = true;
        print(this.gameObject.name + " is triggered");
    }
}
