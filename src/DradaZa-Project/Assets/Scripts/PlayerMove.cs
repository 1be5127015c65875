/*
 * Each frame, moves its object across the ground plane from the two input axes at speed units per
 * second, and keeps the latest instance in a static field.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

    public static PlayerMove instance = null;

    [SerializeField] float speed = 5f;

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update () {
        Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        this.transform.position += direction * (this.speed * Time.deltaTime);
    }
}
