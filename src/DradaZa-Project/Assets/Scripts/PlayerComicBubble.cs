/*
 * Shows and hides the assigned waving bubble object by switching it active or inactive.
 */
using UnityEngine;

public class PlayerComicBubble : MonoBehaviour {

    public GameObject wavingBubble;

    public void PlayWavingBubble()
    {
        this.wavingBubble.SetActive(true);
    }

    public void StopPlayWavingBubble()
    {
        this.wavingBubble.SetActive(false);
    }
}
