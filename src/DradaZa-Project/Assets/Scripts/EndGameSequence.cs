/*
 * Plays the ending as one coroutine launched from Start: a news report advanced with Space, four
 * messages shown a second apart with a blip each, timed credit pages, a last Space wait, then the
 * game-end panel. Panels appear and vanish by setting their CanvasGroup alpha, so each needs that
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndGameSequence : MonoBehaviour {

    public GameObject newsReport;
    public Text reportText;

    public GameObject message1;
    public GameObject message2;
    public GameObject message3;
    public GameObject message4;

    public GameObject credits;
    public Text creditNames;

    public GameObject gameEnd;

    public Audio aud;
    public AudioSource blip;

    // Use this for initialization
    private IEnumerator coroutine;
    void Start () {
        coroutine = EndSequence();
        StartCoroutine(coroutine);
    }


    IEnumerator EndSequence()
    {
        // Music drops to a seventh of the player's setting under the report and messages; a
        // setting of 0.5 gives about 0.071.
        aud.ChangeMusicVolume(GameControl.instance.gameMusicMult / 7);
        newsReport.GetComponent<CanvasGroup>().alpha = 1;
        reportText.text = "BREAKING NEWS!";

        // Yielding a nested coroutine holds this sequence until SpaceToContinue finishes.
        yield return StartCoroutine(SpaceToContinue());
        reportText.text = "Ocean, a seven-year-old girl, has been brighting the days of people all over the city!";

        yield return new WaitForSeconds(1);
        yield return StartCoroutine(SpaceToContinue());

        reportText.text = "She's become the latest viral hit, gathering millions of followers!";
        yield return new WaitForSeconds(1);
        reportText.text = "Wave on, Ocean!";
        yield return new WaitForSeconds(1);
        yield return StartCoroutine(SpaceToContinue());

        newsReport.GetComponent<CanvasGroup>().alpha = 0;

        // The effect multiplier is raised just for the four blips: 0.5 or more becomes 1 and
        // anything lower doubles, so 0.3 plays at 0.6.
        float originalGameSFXMult = GameControl.instance.gameSFXMult;
        if (originalGameSFXMult >= 0.5f) {
            GameControl.instance.gameSFXMult = 1;
        }
        else {
            GameControl.instance.gameSFXMult *= 2;
        }

        message1.GetComponent<CanvasGroup>().alpha = 1;
        aud.PlaySFX(blip);
        yield return new WaitForSeconds(1);
        message2.GetComponent<CanvasGroup>().alpha = 1;
        aud.PlaySFX(blip);
        yield return new WaitForSeconds(1);
        message3.GetComponent<CanvasGroup>().alpha = 1;
        aud.PlaySFX(blip);
        yield return new WaitForSeconds(1);
        message4.GetComponent<CanvasGroup>().alpha = 1;
        aud.PlaySFX(blip);

        // The restore comes only after the fourth blip because PlaySFX reads the multiplier at
        // each call.
        GameControl.instance.gameSFXMult = originalGameSFXMult;

        // The messages stay five seconds, then are hidden one at a time half a second apart.
        yield return new WaitForSeconds(5);
        message1.GetComponent<CanvasGroup>().alpha = 0;

        yield return new WaitForSeconds(.5f);
        message2.GetComponent<CanvasGroup>().alpha = 0;

        yield return new WaitForSeconds(.5f);
        message3.GetComponent<CanvasGroup>().alpha = 0;

        yield return new WaitForSeconds(.5f);
        message4.GetComponent<CanvasGroup>().alpha = 0;

        yield return new WaitForSeconds(1);

        // Music returns to the full setting for the credits.
        aud.ChangeMusicVolume(GameControl.instance.gameMusicMult);

        credits.GetComponent<CanvasGroup>().alpha = 1;
        // Each credit page shows for two seconds, and the last one waits for Space.
        creditNames.text = "Design:\nAlex Morrow\nSam Porter\nLee Rivera-Cole";
        yield return new WaitForSeconds(2);
        creditNames.text =  "Programming:\nAlex Morrow\nSam Porter\nLee Rivera-Cole\nDana Whitfield\nChris Hollis";
        yield return new WaitForSeconds(2);
        creditNames.text = "Graphics:\nAlex Morrow";
        yield return new WaitForSeconds(2);
        creditNames.text = "Sound:\nPat Sorensen";
        yield return new WaitForSeconds(2);
        creditNames.text = "Writing:\nSam Porter\nRobin Ashby";
        yield return new WaitForSeconds(2);
        creditNames.text = "Made for Global Game Jam 2017";
        yield return StartCoroutine(SpaceToContinue());
        credits.GetComponent<CanvasGroup>().alpha = 0;

        aud.StopBackgroundMusic();
        gameEnd.GetComponent<CanvasGroup>().alpha = 1;
    }

	/// <summary>
	/// Yields one frame at a time until a frame where Space went down; a key held from before does
	/// not count.
	/// </summary>
	IEnumerator SpaceToContinue()
	{
		while(!Input.GetKeyDown(KeyCode.Space))
		{
			yield return null;
		}
	}
}
