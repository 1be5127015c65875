/*
 * Turns on the assigned bubble object when PlayHappyBubble runs; nothing here hides it.
 */
using UnityEngine;

public class NPCPlayerComicBubble : MonoBehaviour {

    public GameObject happyBubble;

    public void PlayHappyBubble()
    {
        this.happyBubble.SetActive(true);
    }
}
