/*
 * Tests each shared job by playing the game headlessly. xUnit builds a new JobTests for every
 * test, so the constructor's Game.Start gives each test a fresh run. Helpers send typed command
 * lines through Game.Run in order, then look up scene objects by name with Game.Find and check
 * their components. Parallel runs are turned off for the assembly because the tests read and write
 * the static GameControl.instance, the loaded scene and Console output.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, each on a new run of examples/Play driven by its typed commands.
public class JobTests
{
    /// <summary>
    /// Runs before every test, so no state is carried from one test into the next.
    /// </summary>
    public JobTests() { Game.Start(); }

    /// <summary>
    /// Every helper below goes through this name lookup, so renaming a scene object breaks the
    /// tests that use it.
    /// </summary>
    static T Get<T>(string name) => Game.Find(name).GetComponent<T>();
    static float Alpha(string name) => Get<CanvasGroup>(name).alpha;
    /// <summary>
    /// Builds the on-screen follower counter as "found/total", for example "3/7" after three
    /// followers of seven.
    /// </summary>
    static string Hud() => Get<Text>("FollowersFound").text + "/" + Get<Text>("TotalFollowers").text;
    static Vector3 At(string name) => Game.Find(name).transform.position;
    /// <summary>
    /// Picks a child by its position in the hierarchy. The tests treat index 0 as the model with
    /// the animator, 1 as the part hidden once cheered, and 2 as the happy bubble.
    /// </summary>
    static GameObject Child(string name, int index) => Game.Find(name).transform.GetChild(index).gameObject;

    /// <summary>
    /// Lines are sent one at a time in the given order, and later commands depend on the state left
    /// by earlier ones.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Game.Run(line);
    }

    // Opens the level and walks right for that many frames (1/12 unit each).
    static void Walk(int frames) => Run("click MainMenu OpenLevelSelect 1", "axis 1 0 " + frames);

    // Waves long enough to cheer up whoever is in reach.
    static MoodyBystander Cheer(string name)
    {
        Run("mouse 5 0 33");
        return Get<MoodyBystander>(name);
    }

    [Fact]
    public void Job1_MusicPlaysAndLoopsAtTheMusicMultiplier()
    {
        // Checks the music that starts on launch, before any command has been sent.
        AudioSource music = Get<AudioSource>("Music");
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal(GameControl.instance.gameMusicMult, music.volume);
    }

    [Fact]
    public void Job2_OptionsSetMusicAndSoundVolume()
    {
        Run("click MainMenu OpenOptionsPanel");
        Assert.Equal(1, Alpha("OptionsPanel"));
        // The sound slider starts at 0.5, which the ending tests rely on as the default sound
        // multiplier.
        Assert.Equal(0.5f, Get<Slider>("SFXSlider").value);
        Run("slide MusicSlider 0.8", "slide SFXSlider 0.3", "click MainMenu CloseOptionsPanel");
        Assert.Equal(0.8f, Get<AudioSource>("Music").volume);
        // Compares both multipliers at once as a tuple, so a swapped music and sound value also
        // fails.
        Assert.Equal((0.8f, 0.3f), (GameControl.instance.gameMusicMult, GameControl.instance.gameSFXMult));
        Assert.Equal(0, Alpha("OptionsPanel"));
    }

    [Fact]
    public void Job3_ResetAsksFirstAndClearsTheFollowersFound()
    {
        // Preloads some progress so the reset has something to clear. Cancelling the first prompt
        // must leave "3/7" untouched.
        GameControl.instance.Follower_Count = 3;
        GameControl.instance.isHappy[2] = true;
        Run("click MainMenu OpenResetConformation", "click MainMenu CloseResetConformationMenu");
        Assert.Equal("3/7", Hud());
        Assert.Equal(0, Alpha("ResetPanel"));
        Run("click MainMenu OpenResetConformation");
        Assert.Equal(1, Alpha("ResetPanel"));
        // Gives the game one frame after the reset before the counter is read.
        Run("click MainMenu ResetGame", "frames 1");
        Assert.Equal("0/7", Hud());
        // Passes only if no entry in isHappy is still true.
        Assert.DoesNotContain(true, GameControl.instance.isHappy);
        Assert.Equal(0, Alpha("ResetPanel"));
    }

    [Fact]
    public void Job4_ExitEndsTheGame()
    {
        // Sends Console output into a writer, so the exit message can be searched after the click.
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Run("click MainMenu ExitGame");
        Assert.Contains("Exiting game", log.ToString());
        Assert.True(Application.quitting);
    }

    [Fact]
    public void Job5_TheLevelOpensAndSceneZeroAgainKeepsTheOneGameControl()
    {
        // Keeps the first controller so it can be compared after scene 0 is loaded again.
        GameControl first = GameControl.instance;
        Run("click MainMenu OpenLevelSelect 1");
        Assert.Same(Game.Find("Player"), first.playerReference);
        first.Follower_Count = 2;
        SceneManager.LoadScene(0);
        // Two frames give the reloaded scene time to run its startup before the checks.
        Run("frames 2");
        Assert.Same(first, GameControl.instance);
        // Exactly one object named GameControl may exist, so the reload must not leave a second
        // controller.
        Assert.Single(GameObject.all, g => g.name == "GameControl");
        // The count of 2 set in the level survives the reload and shows on the new counter.
        Assert.Equal("2/7", Hud());
    }

    [Fact]
    public void Job6_ThePlayerWalksAndTheCameraFollowsAtItsHeight()
    {
        // At 1/12 unit a frame, 24 frames take the player from 0 to x = 2.
        Walk(24);
        Assert.Equal(2, At("Player").x, 2);
        Assert.Equal(0, At("Player").y);
        // The camera x is rounded to two places before the tuple comparison, which absorbs float
        // drift from the walk, while its height stays at 5.
        Assert.Equal((2f, 5f), (MathF.Round(At("Camera").x, 2), At("Camera").y));
    }

    [Fact]
    public void Job7_WavingShowsTheBubbleWhileTheMouseMoves()
    {
        Walk(0);
        Animator ocean = Get<Animator>("Ocean");
        // The bubble and ocean state 2 show right after mouse input. One frame without input turns
        // both back off.
        Run("mouse 5 0 3");
        Assert.True(Game.Find("WaveBubble").activeSelf);
        Assert.Equal(2, ocean.parameters["state"]);
        Run("frames 1");
        Assert.False(Game.Find("WaveBubble").activeSelf);
        Assert.Equal(0, ocean.parameters["state"]);
    }

    [Fact]
    public void Job8_WavingInReachCheersTheStrangerUpOnce()
    {
        Walk(40);
        // A short wave only raises the mood part way: it lands between 8 and 12 and the stranger
        // stays unhappy.
        Run("mouse 5 0 10");
        MoodyBystander stranger = Get<MoodyBystander>("Stranger");
        Assert.InRange(stranger.Mood_Value, 8, 12);
        Assert.Equal(stranger.Mood_Value, stranger.moodSlider.value);
        Assert.False(stranger.Is_Happy);
        Cheer("Stranger");
        Assert.True(stranger.Is_Happy);
        // Once cheered up, child 1 of the stranger is hidden.
        Assert.False(Child("Stranger", 1).activeSelf);
        Cheer("Stranger");
        // A second full cheer must not count her twice, so the counter stays at "1/7".
        Assert.Equal("1/7", Hud());
    }

    [Fact]
    public void Job8_MoodFallsWithoutWavingAndWavingOutOfReachDoesNothing()
    {
        Walk(40);
        Run("mouse 5 0 10");
        float mood = Get<MoodyBystander>("Stranger").Mood_Value;
        // Four frames without waving must lower the mood.
        Run("frames 4");
        Assert.True(Get<MoodyBystander>("Stranger").Mood_Value < mood);
        // Walking 40 frames left puts the player back near x = 0, out of reach. By then the mood
        // has fallen to 0 and waving no longer raises it.
        Run("axis -1 0 40");
        Assert.Equal(0, Cheer("Stranger").Mood_Value);
        Assert.Equal("0/7", Hud());
    }

    [Fact]
    public void Job9_TheStrangerShowsHerHappyBubble()
    {
        Walk(40);
        Cheer("Stranger");
        Assert.True(Child("Stranger", 2).activeSelf);
    }

    // A cheered-up kid or bird: its model's animator isHappy, its happy bubble shown.
    static void AssertShowsHappy(string name)
    {
        Assert.Equal(true, Child(name, 0).GetComponent<Animator>().parameters["isHappy"]);
        Assert.True(Child(name, 2).activeSelf);
    }

    [Fact]
    public void Job10_TheKidHops()
    {
        // 100 frames put the player about 8.33 units along, within reach of the kid.
        Walk(100);
        Cheer("HoppingKid");
        float height = At("HoppingKid").y;
        Run("frames 3");
        Assert.NotEqual(height, At("HoppingKid").y);
        AssertShowsHappy("HoppingKid");
        // After the hopping the kid must stand back between -0.01 and 1.2 high.
        Run("frames 190");
        Assert.InRange(At("HoppingKid").y, -0.01f, 1.2f);
    }

    [Fact]
    public void Job11_TheBirdFlies()
    {
        Walk(160);
        Cheer("Bird");
        Run("frames 30");
        Assert.True(At("Bird").y > 2);
        AssertShowsHappy("Bird");
    }

    [Fact]
    public void Job12_TheBoysTakeTheSwings()
    {
        Walk(220);
        Cheer("SwingBoyLeft");
        Assert.Equal(At("LeftSeat"), At("SwingBoyLeft"));
        // 48 more frames move the player 4 units on to the right-hand boy.
        Run("axis 1 0 48");
        Cheer("SwingBoyRight");
        Assert.Equal(At("RightSeat"), At("SwingBoyRight"));
    }

    [Fact]
    public void Job13_TheTopKidSlidesBumpsTheBottomKidAndClimbsBackWhenItIsNotHappy()
    {
        Walk(342);
        // Tilts the kid first, so the check after cheering shows that cheering resets its rotation
        // to identity.
        Game.Find("TopSlideKid").transform.rotation = new Quaternion(0, 0, 0.3f, 0.95f);
        Cheer("TopSlideKid");
        Assert.Equal(Quaternion.identity, Game.Find("TopSlideKid").transform.rotation);
        bool bumped = false;
        // The bottom kid's agent may be enabled only for a moment, so each frame is checked and
        // the results are ORed.
        for (int i = 0; i < 40; i++)
        {
            Run("frames 1");
            bumped |= Get<UnityEngine.AI.NavMeshAgent>("BottomSlideKid").enabled;
        }
        Assert.True(bumped);
        Assert.True(At("TopSlideKid").y < 0.5f);
        Run("frames 120");
        // After 120 frames the top kid is back at the slide top and unhappy, the bottom kid is
        // back near the foot, and no follower is counted.
        Assert.Equal(At("SlideTop"), At("TopSlideKid"));
        Assert.False(Get<MoodyBystander>("TopSlideKid").Is_Happy);
        Assert.True(Vector3.Distance(At("BottomSlideKid"), At("SlideFoot")) < 0.1f);
        Assert.Equal("0/7", Hud());
    }

    [Fact]
    public void Job13_WithTheBottomKidHappyFirstBothKidsTurnHappy()
    {
        Walk(390);
        Assert.True(Cheer("BottomSlideKid").Is_Happy);
        // The bottom kid walks to the sandpit while the player goes 4 units back left to reach the
        // top kid.
        Run("frames 90", "axis -1 0 48");
        Assert.True(Vector3.Distance(At("BottomSlideKid"), At("Sandpit")) < 0.1f);
        Assert.True(Cheer("TopSlideKid").Is_Happy);
        Run("frames 60");
        Assert.True(Get<MoodyBystander>("TopSlideKid").Is_Happy);
        Assert.Equal("2/7", Hud());
    }

    [Fact]
    public void Job14_TheLastFollowerZoomsOutToTheEnding()
    {
        Walk(40);
        // Presets six found, so cheering the stranger makes the seventh and last follower.
        GameControl.instance.Follower_Count = 6;
        Camera camera = Get<Camera>("Camera");
        Cheer("Stranger");
        Run("frames 15");
        // Fifteen frames into the zoom the field of view is between 41 and 50 and the player still
        // exists. Ten frames later it is past 50 and EndGame exists.
        Assert.InRange(camera.fieldOfView, 41, 50);
        Assert.NotNull(GameObject.Find("Player"));
        Run("frames 10");
        Assert.True(camera.fieldOfView > 50);
        Assert.NotNull(GameObject.Find("EndGame"));
    }

    // Opens the ending and goes on with Space through the news report to the first message.
    static void ToTheMessages()
    {
        // The frame waits between Space presses let each part of the news report finish before
        // moving on.
        Run("click MainMenu OpenLevelSelect 2", "key Space", "frames 65", "key Space", "frames 130", "key Space", "frames 2");
    }

    [Fact]
    public void Job15_TheEndingPlaysTheNewsTheMessagesAndTheCredits()
    {
        Run("click MainMenu OpenLevelSelect 2");
        Assert.Equal("BREAKING NEWS!", Get<Text>("ReportText").text);
        // At the start of the ending the music plays at 0.5/7, about 0.071.
        Assert.Equal(0.5f / 7, Get<AudioSource>("Music").volume);
        ToTheMessages();
        Assert.Equal(1, Alpha("Message1"));
        Assert.True(Get<AudioSource>("Blip").isPlaying);
        // With the default sound multiplier of 0.5, the blip plays at double that, 1.
        Assert.Equal(1, Get<AudioSource>("Blip").volume);
        Run("frames 180");
        Assert.Equal(1, Alpha("Message4"));
        // After the messages the sound multiplier is back at 0.5, so the doubling applies only to
        // the blip and is not stored.
        Assert.Equal(0.5f, GameControl.instance.gameSFXMult);
        Run("frames 1100");
        Assert.Equal(1, Alpha("Credits"));
        Assert.Equal("Made for Global Game Jam 2017", Get<Text>("CreditNames").text);
        Assert.Equal(0.5f, Get<AudioSource>("Music").volume);
        Run("key Space", "frames 1");
        // Space on the credits hides them, shows GameEnd and stops the music.
        Assert.Equal((0f, 1f), (Alpha("Credits"), Alpha("GameEnd")));
        Assert.False(Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void Job15_AQuietSoundVolumeIsDoubledForTheMessages()
    {
        Run("slide SFXSlider 0.2");
        ToTheMessages();
        // A sound setting of 0.2 gives a blip at 0.4, and the stored multiplier stays 0.2.
        Assert.Equal(0.4f, Get<AudioSource>("Blip").volume);
        Run("frames 180");
        Assert.Equal(0.2f, GameControl.instance.gameSFXMult);
    }

    [Fact]
    public void Job16_TheBarFillsToItsValue()
    {
        // Builds the bar on new objects, outside any scene, so only BarScale itself is tested.
        // Setting CurrentValue to 0.3 scales the filler's x to 0.3.
        BarScale bar = new GameObject("Bar").AddComponent<BarScale>();
        bar.filler = new GameObject("Filler").transform;
        bar.CurrentValue = 0.3f;
        Assert.Equal(0.3f, bar.filler.localScale.x);
    }
}
