/*
 * Pins the object's height to its starting Y after each frame's movement, leaving X and Z free to
 * change.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

    public float startingY;

	// Use this for initialization
	void Start () {
        startingY = this.transform.position.y;
	}

    void LateUpdate ()
    {
        this.transform.position = new Vector3(transform.position.x, startingY, transform.position.z);
    }
}
