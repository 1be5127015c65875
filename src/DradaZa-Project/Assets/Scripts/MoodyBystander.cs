/*
 * Keeps a bystander's mood as a number mirrored on a slider: the player's wave raises it, it
 * drains by one each frame, and reaching moodReq makes the bystander happy, adds a follower once
 * and hides its second child.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoodyBystander : MonoBehaviour {

    [SerializeField] string dependentBystanderName;
    [SerializeField] bool isHappy;
    [SerializeField] int reward;
    [SerializeField] float moodValue;
    [SerializeField] float moodReq;
    float moodValueContainer;
    public Slider moodSlider;

    public bool Is_Happy
    {
        get
        {
            return this.isHappy;
        }
        set
        {
            this.isHappy = value;
        }
    }

    public int NPC_Reward
    {
        get
        {
            return this.reward;
        }
    }

    public float Mood_Value
    {
        set
        {
            this.moodValue = value;
            this.moodSlider.value = this.moodValue;
        }
        get
        {
            return this.moodValue;
        }
    }

    // Use this for initialization
    void Start () {
        this.moodValueContainer = this.moodReq;
        this.moodSlider.minValue = 0;
        this.moodSlider.maxValue = this.moodReq;
        this.moodSlider.value = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (this.moodValue > 0)
        {
            // Draining goes through UpdateMood, so it stops once moodValue reaches moodReq and a
            // happy bystander never decays.
            this.UpdateMood(-1);
        }

        if (this.moodValue >= this.moodReq)
        {
            // The reward fires only on the frame the flag first flips; if Is_Happy was already set
            // elsewhere, no follower is added.
            if (!this.isHappy)
            {
                this.GiveReward();
                this.transform.GetChild(1).gameObject.SetActive(false);
            }
            this.isHappy = true;
        }
    }

    public void UpdateMood(int inc)
    {
        if(this.moodValue < this.moodReq)
        {
            // A step can overshoot: with moodReq 10 and a value of 9, a wave of 2 gives 11.
            this.moodValue += inc;
            this.moodSlider.value = this.moodValue;
        }
    }

    public void GiveReward()
    {
        GameControl.instance.IncrementFollowers();
    }
}
