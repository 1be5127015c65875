/*
 * Menu buttons and sliders read and write shared settings on the GameControl singleton. The volume
 * and reset-confirmation panels stay in the scene and are shown or hidden by switching their
 * CanvasGroup alpha and raycast blocking together, so a hidden panel is invisible and also ignores
 * clicks. Slider changes are copied into GameControl's volume multipliers. A confirmed reset
 * clears the follower count and happy flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUIManager : MonoBehaviour {

    public GameObject volumeMenu;
    public GameObject resetConformationMenu;

    //volume elements
    public Slider musicSlider;
    public Slider sfxSlider;
    public Audio musicPlayer;

    public void OpenLevelSelect(int sceneNum)
    {
        SceneManager.LoadScene(sceneNum);
    }

    public void OpenOptionsPanel()
    {
        // Sliders are seeded from the stored multipliers before the panel appears, so they open at
        // the current values, 0.5 each by default.
        musicSlider.value = GameControl.instance.gameMusicMult;
        sfxSlider.value = GameControl.instance.gameSFXMult;
        volumeMenu.GetComponent<CanvasGroup>().alpha = 1;
        volumeMenu.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void CloseOptionsPanel()
    {
        volumeMenu.GetComponent<CanvasGroup>().alpha = 0;
        volumeMenu.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void ExitGame()
    {
        Debug.Log("Exiting game");
        Application.Quit();
    }

    public void ChangeMusicVolume()
    {
        GameControl.instance.gameMusicMult = musicSlider.value;
        musicPlayer.ChangeMusicVolume(musicSlider.value);
    }

    public void ChangeSFXVolume()
    {
        // Unlike music, the SFX value is only stored here and not forwarded to any player.
        GameControl.instance.gameSFXMult = sfxSlider.value;
    }

    public void OpenResetConformation()
    {
        resetConformationMenu.GetComponent<CanvasGroup>().alpha = 1;
        resetConformationMenu.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void CloseResetConformationMenu()
    {
        resetConformationMenu.GetComponent<CanvasGroup>().alpha = 0;
        resetConformationMenu.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void ResetGame()
    {
        // Goes through the Follower_Count setter, which writes the count directly and skips the
        // zoom-out check in IncrementFollowers.
        GameControl.instance.Follower_Count = 0;

        // Every flag is cleared in place; the array keeps its length.
        for (int i = 0; i < GameControl.instance.isHappy.Length; i++)
            GameControl.instance.isHappy[i] = false;

        this.CloseResetConformationMenu();
    }
}
