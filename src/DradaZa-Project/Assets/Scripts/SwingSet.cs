/*
 * Snaps the left or right NPC onto its seat, copying the seat's world position and rotation, when
 * the matching method is called; the NPC's parent stays unchanged.
 */
using UnityEngine;

public class SwingSet : MonoBehaviour {

    public Transform leftNPC;
    public Transform rightNPC;

    public Transform leftSeat;
    public Transform rightSeat;

    public void MoveNPCToLeftSwing()
    {
        this.leftNPC.position = this.leftSeat.position;
        this.leftNPC.rotation = this.leftSeat.rotation;
    }

    public void MoveNPCToRightSwing()
    {
        this.rightNPC.position = this.rightSeat.position;
        this.rightNPC.rotation = this.rightSeat.rotation;
    }
}
