/*
 * Counts any horizontal mouse movement since the last frame as waving. PlayerCollider reads the
 * resulting flag. The script also switches the comic bubble and the animator state to match. Child
 * 2 must hold the bubble, and child 0's first child the Animator.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerWave : MonoBehaviour {

    Vector3 lastMouseCoordinate;
    public bool waving;

    private List<GameObject> currentCollisions = new List<GameObject>();

    // Use this for initialization
    void Start() {
        lastMouseCoordinate = Vector3.zero;
        waving = false;
    }

    // Update is called once per frame
    void Update() {
        // lastMouseCoordinate starts at zero, so on the first frame any nonzero mouse x reads as
        // waving.
        Vector3 mouseDelta = Input.mousePosition - lastMouseCoordinate;

        // Vertical movement alone never counts as waving.
        waving = mouseDelta.x != 0;

        lastMouseCoordinate = Input.mousePosition;

        if (waving)
        {
            this.transform.GetChild(2).gameObject.GetComponent<PlayerComicBubble>().PlayWavingBubble();
            // Animator state is 2 while waving and 0 otherwise.
            this.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Animator>().SetInteger("state", 2);
         }
        else
        {
            this.transform.GetChild(2).gameObject.GetComponent<PlayerComicBubble>().StopPlayWavingBubble();
            this.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Animator>().SetInteger("state", 0);
        }
    }
}
