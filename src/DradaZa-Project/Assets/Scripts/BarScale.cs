/*
 * Shows a 0 to 1 value as a bar by scaling the filler transform along X, and it also runs in the
 * editor.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class BarScale : MonoBehaviour {

    [Range(0.0f, 1.0f)]
    [SerializeField] float currentValue;
    public Transform filler;

    [ExecuteInEditMode]
    public float CurrentValue
    {
        get
        {
            return this.currentValue;
        }
        set
        {
            this.currentValue = value;
            // Only X is scaled, so 0.5 draws a half-length bar.
            this.filler.localScale = new Vector3(value, 1, 1);
        }
    }

    // Use this for initialization
    void Start () {
		
	}
}
