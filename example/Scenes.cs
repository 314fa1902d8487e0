/*
 * Builds the two playable scenes in code whenever the engine loads one, through the hook that Open
 * installs, so a reload by the game gets fresh objects. Panels, sounds and every level's player
 * and controls start inactive via Hidden. The level scene fills four Level_Data entries. They
 * share one hook, load and goal, and differ in player, controls, level object, spawn point, time
 * limit and instruction.
 */
using UnityEngine;
using UnityEngine.UI;

// The game's scenes, built in code with the real classes and set as each scene's inspector would set
// them. Scene 1's own script is not among the game's files, so scene 1 holds nothing.
public static class Scenes
{
    // Opens the scene on an Android device, as the engine would, and runs its first frame.
    public static void Open(int scene)
    {
        Application.platform = RuntimePlatform.Android;
        // LoadLevel calls this hook without a check, so it must be set first; later loads by the
        // game reuse it.
        Application.sceneBuilder = Build;
        Application.LoadLevel(scene);
        // Runs Start on every active, enabled behaviour, so setup is done before the first
        // command.
        Application.RunFrame();
    }

    static void Build(int scene)
    {
        if (scene == 0)
            Menu();

        else if (scene == 2)
            Level();
    }

    static GameObject Hidden(string name)
    {
        GameObject obj = new GameObject(name);
        // An inactive object gets no Start or Update and is invisible to GameObject.Find until
        // shown.
        obj.SetActive(false);
        return obj;
    }

    static void Menu()
    {
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.RateUs = Hidden("RateUs");
        menu.ExitDialog = Hidden("ExitDialog");
        // The tests take the first of these IDs, SoomlaTest.goods[0], as the remove-ads purchase.
        new GameObject("SoomlaFoo").AddComponent<SoomlaFoo>().purchaseIDs = new[] { "remove_ads" };

        // The tests expect these exact values back in the opened links and the mail address.
        ConsoliAds.Instance.supportEmail = "support@example.com";
        ConsoliAds.Instance.moreFunURL = "https://example.com/more-games";
        ConsoliAds.Instance.rateUsURL = "market://details?id=com.example.lifter";
    }

    static void Level()
    {
        LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
        manager.LevelComplete = Hidden("LevelComplete");
        manager.FinalComplete = Hidden("FinalComplete");
        manager.LevelFailed = Hidden("LevelFailed");
        manager.GameExit = Hidden("GameExit");
        manager.Instruction_Panel = Hidden("Instruction_Panel");
        manager.LoadingScreen = Hidden("LoadingScreen");
        manager.Timer = Hidden("Timer");
        manager.Timer_txt = new GameObject("Timer_txt").AddComponent<Text>();
        manager.InstructionText = new GameObject("InstructionText").AddComponent<Text>();
        manager.Background_SFX = new GameObject("Background_SFX");
        manager.LevelCompleteSFX = Hidden("LevelCompleteSFX");
        manager.LevelFailedSFX = Hidden("LevelFailedSFX");
        manager.CoundDownSFX = Hidden("CoundDownSFX");

        new GameObject("MiniMap").AddComponent<bl_MiniMap>();
        GameObject camera = new GameObject("RCCMainCamera");
        camera.AddComponent<RCCCarCamera>();
        camera.AddComponent<RCCCameraOrbit>();
        new GameObject("Floor").tag = "Floor";
        new GameObject("Water").tag = "Water";

        //-------------  One hook, load and goal serve every level  -------------//
        GameObject hook = new GameObject("Hook");
        hook.transform.position = new Vector3(0, 1, 0);
        // The load below carries this tag, and the tests expect a hit of the hook on the load to
        // join them.
        hook.AddComponent<Connectable>().connectedTag = "Connect";
        hook.AddComponent<Rigidbody>();

        GameObject load = new GameObject("Load");
        load.tag = "Connect";
        load.AddComponent<CharacterJoint>();
        load.AddComponent<Rigidbody>();
        load.AddComponent<Collider>();
        load.AddComponent<bl_MiniMapItem>();
        load.AddComponent<FloorCheck>();
        load.AddComponent<InWater>();

        GameObject goal = new GameObject("Goal");
        goal.AddComponent<ObjectiveControl>();
        goal.AddComponent<Collider>();

        //-------------  Levels 1 and 3 are timed  -------------//
        manager.Levels = new Level_Data[4];
        // Each pass makes its own inactive player with a slider at 0.5, both aimed at the shared
        // hook, plus a spawn point.
        for (int i = 0; i < manager.Levels.Length; i++)
        {
            LifterControl lifter = Hidden("PlayerMain").AddComponent<LifterControl>();
            lifter.target = hook.transform;
            lifter.Control = Hidden("PlayerControls").AddComponent<Slider>();
            lifter.Control.value = 0.5f;
            Transform spawn = new GameObject("SpawnPoint" + (i + 1)).transform;
            // Spawn points sit 10 units apart on x: level 2's is at (10, 0, 0).
            spawn.position = new Vector3(10 * i, 0, 0);

            // LevelTime gives 90, 75, 60 and 45 seconds for levels 1 to 4, and Objective is 1 for
            // all of them.
            manager.Levels[i] = new Level_Data
            {
                PlayerMain = lifter.gameObject,
                playerControls = lifter.Control.gameObject,
                LevelObject = Hidden("LevelObject" + (i + 1)),
                SpawnPoint = spawn,
                Objective = 1,
                isTimeBased = i % 2 == 0,
                LevelTime = 90 - 15 * i,
                Instruction = "Level " + (i + 1) + ": hook the load and bring it to the goal."
            };
        }
    }
}
