/*
 * Reaction that PlayerCollider calls on a bystander while it is happy and inside the player's
 * trigger.
 */
using UnityEngine;

public interface IMoodyBehaviorable {

    void TriggerBehavior();
}
