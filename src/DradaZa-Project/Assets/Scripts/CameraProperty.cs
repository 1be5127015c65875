/*
 * After PlayZoomOut is called, widens the attached camera's field of view each frame, then hands
 * off to GameControl to load the ending scene.
 */
using UnityEngine;

public class CameraProperty : MonoBehaviour {

    private Camera camRef;
    private bool isZoomingOut;

    // Use this for initialization
    void Start () {
        camRef = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {

        if (isZoomingOut)
        {
            Debug.Log("Zooming out!");
            ZoomOutCam();
        }
        
	}

    public void PlayZoomOut()
    {
        isZoomingOut = true;
    }

    void ZoomOutCam()
    {
        // Steps continue while the angle is at most 50, so from 45 it takes eleven frames to reach
        // 50.5.
        if (camRef.fieldOfView <= 50f)
        {
            camRef.fieldOfView += 0.5f;
        }
        else
        {
            GameControl.instance.LoadEndingScene();
        }
    }
}
