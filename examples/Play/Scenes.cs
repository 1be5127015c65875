// The scenes in the build, built in code from the objects and fields that the scripts use
// (Unity's scene files are engine files and are not written). Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Built anew on each read; a scene's place in the list is its build index, so MainMenu is
    /// scene 0, the one Start loads, and LoadScene by name searches these names.
    /// </summary>
    public static List<(string name, Action build)> InBuild => new List<(string name, Action build)>
    {
        ("MainMenu", MainMenu), ("MainTitleScene", MainTitleScene), ("EndingScene", EndingScene),
    };

    static void MainMenu()
    {
        // maxFollowers and isHappy: the seven NPCs of MainTitleScene
        Add<GameControl>(Make("GameControl"), "maxFollowers", 7, "endingSceneName", "EndingScene", "isHappy", new bool[7]);
        Hud();
        Audio music = Music();
        GameObject menu = Make("MainMenu");
        GameObject options = Panel("OptionsPanel", menu);
        Slider musicSlider = Add<Slider>(Make("MusicSlider", options)), sfxSlider = Add<Slider>(Make("SFXSlider", options));
        MainMenuUIManager ui = Add<MainMenuUIManager>(menu, "volumeMenu", options, "resetConformationMenu", Panel("ResetPanel", menu),
            "musicSlider", musicSlider, "sfxSlider", sfxSlider, "musicPlayer", music);
        // Hooked up after the manager exists so the lambdas can capture it; the slider's new value
        // is dropped, and the handlers get no argument.
        musicSlider.onValueChanged += value => ui.ChangeMusicVolume();
        sfxSlider.onValueChanged += value => ui.ChangeSFXVolume();
    }

    static void MainTitleScene()
    {
        Hud();
        Music();
        GameObject player = Make("Player");
        // At full axis and the fixed 1/60 s frame, speed 5 moves the player 5/60 units a frame, so
        // "axis 1 0 60" carries it 5 units along x.
        Add<PlayerMove>(player, "speed", 5f);
        player.AddComponent<PlayerWave>();
        player.AddComponent<PlayerCollider>();
        // The player's trigger sphere of 1.5 plus an NPC's 0.5 gives a reach of 2, so Engine sends
        // OnTriggerStay to both while their centres are under 2 units apart.
        Add<Collider>(player, "isTrigger", true, "radius", 1.5f);
        Make("Ocean", Make("Model", player)).AddComponent<Animator>();
        GameObject camera = Make("Camera", player, 0, 5, -8);
        Add<Camera>(camera, "fieldOfView", 40f);
        camera.AddComponent<CameraProperty>();
        camera.AddComponent<FollowPlayer>();
        GameObject bubble = Make("WaveBubble", player, 0, 2);
        Add<PlayerComicBubble>(bubble, "wavingBubble", bubble);

        // The NPCs along the path, out of each other's reach.
        Npc("Stranger", 5, 0, true).AddComponent<PGNormalNPC>();
        Npc("HoppingKid", 10, 0).AddComponent<PGKidHopping>();
        Npc("Bird", 15, 0).AddComponent<PGBirdFly>();
        GameObject left = Npc("SwingBoyLeft", 20, 0), right = Npc("SwingBoyRight", 24, 0);
        left.AddComponent<PGBoySwingLeft>();
        right.AddComponent<PGBoySwingRight>();
        // The seats end up at (21, 0.5, 6) and (23, 0.5, 6), since Make adds the set's position;
        // SwingSet copies those positions onto the two boys.
        GameObject swings = Make("pw_swingset", null, 22, 0, 6);
        Add<SwingSet>(swings, "leftNPC", left.transform, "rightNPC", right.transform,
            "leftSeat", Make("LeftSeat", swings, -1, 0.5f).transform, "rightSeat", Make("RightSeat", swings, 1, 0.5f).transform);

        // The slide: its top at x = 30, 1 high, where the top kid sits; the bottom kid waits at its foot.
        GameObject bottom = Npc("BottomSlideKid", 30.6f, 0);
        bottom.AddComponent<Rigidbody>();
        bottom.AddComponent<NavMeshAgent>();
        Add<PGKidBotSlide>(bottom, "failDestination", Make("SlideFoot", null, 30.6f).transform, "successDestination", Make("Sandpit", null, 34, 0, 4).transform);
        // Centres (30, 1, 0) and (30.6, 0, 0) are about 1.17 apart, beyond the 1.0 reach of two
        // 0.5 colliders, so the kids start without touching.
        GameObject top = Npc("TopSlideKid", 30, 1);
        // Engine skips gravity while the NavMeshAgent is enabled, so the top kid stays 1 high at
        // the slide top; once the agent is disabled it falls to y = 0.
        top.AddComponent<Rigidbody>();
        top.AddComponent<NavMeshAgent>();
        // Two ladder waypoints, foot then top, for the fail path and none for success; dependents
        // reads the bottom kid's MoodyBystander, which Npc added, so the bottom kid must be built
        // first.
        Add<PGKidTopSlide>(top, "topSlideTransform", Make("SlideTop", null, 30, 1).transform,
            "failDestination", new[] { Make("LadderFoot", null, 29, 0, 2).transform, Make("LadderTop", null, 29, 1, 2).transform },
            "successDestination", new Transform[0], "dependents", new[] { bottom.GetComponent<MoodyBystander>() },
            "kidBotSlideName", "BottomSlideKid", "parentDependent", bottom);
    }

    static void EndingScene()
    {
        Hud();
        Audio music = Music();
        GameObject end = Make("EndGame");
        GameObject news = Panel("NewsReport", end), credits = Panel("Credits", end);
        Add<EndGameSequence>(end, "newsReport", news, "reportText", Make("ReportText", news).AddComponent<Text>(),
            "message1", Panel("Message1", end), "message2", Panel("Message2", end), "message3", Panel("Message3", end), "message4", Panel("Message4", end),
            "credits", credits, "creditNames", Make("CreditNames", credits).AddComponent<Text>(), "gameEnd", Panel("GameEnd", end),
            "aud", music, "blip", Make("Blip", end).AddComponent<AudioSource>());
    }

    // An NPC: child 0 its model, child 1 its mood bar, child 2 its happy bubble (hidden).
    static GameObject Npc(string name, float x, float y, bool bubbleOnNpc = false)
    {
        GameObject npc = Make(name, null, x, y);
        npc.tag = "NPC";
        Make("Model", npc).AddComponent<Animator>();
        Slider moodBar = Make("MoodBar", npc, 0, 2).AddComponent<Slider>();
        GameObject bubble = Make("HappyBubble", npc, 0, 3);
        bubble.SetActive(false);
        // happyBubble always points at the hidden bubble; bubbleOnNpc only moves the component
        // onto the active NPC itself, where Engine's frames and the messages sent to the NPC reach
        // it.
        Add<NPCPlayerComicBubble>(bubbleOnNpc ? npc : bubble, "happyBubble", bubble);
        npc.AddComponent<Collider>();
        Add<MoodyBystander>(npc, "moodReq", 30f, "moodSlider", moodBar);
        return npc;
    }

    static void Hud()
    {
        Make("FollowersFound").AddComponent<Text>();
        Make("TotalFollowers").AddComponent<Text>();
    }

    static Audio Music()
    {
        GameObject music = Make("Music");
        return Add<Audio>(music, "backgroundMusic", music.AddComponent<AudioSource>(), "playMusicOnInitialization", true);
    }

    static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Make(name, parent);
        Add<CanvasGroup>(panel, "alpha", 0f, "blocksRaycasts", false);
        return panel;
    }

    // An object placed relative to its parent.
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        // The offset is added to the parent's world position, and the position is set before
        // parenting, so a bubble at (0, 3) on an NPC at x = 5 lands at (5, 3, 0).
        g.transform.position = new Vector3(x, y, z) + (parent == null ? Vector3.zero : parent.transform.position);
        g.transform.parent = parent?.transform;
        return g;
    }

    // Sets the component's fields by name, private [SerializeField] ones too, as scene loading does.
    static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        T component = g.AddComponent<T>();
        // Fields come as name, value pairs set by reflection; a name the type lacks makes GetField
        // return null, so SetValue throws.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }
}
