// One test per job of the game, through the scenes as example/ registers them, then the branches the jobs rest on.
using System;
using System.Collections;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays one job of the game against a scene set, then checks the branches that job
/// depends on; xUnit builds a new instance per test, so every test starts from the constructor's
/// fresh Level scene.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Registers the scenes, starts Level and runs one frame, so each test begins after the scene's
    /// first update.
    /// </summary>
    public JobTests()
    {
        Scenes.Register();
        Engine.Start("Level");
        Engine.Step();
    }

    /// <summary>
    /// The lookups below run GameObject.Find on every access, so they still resolve after a scene
    /// reload replaces the objects.
    /// </summary>
    static GameManager Manager => GameManager.Instance;
    static Transform Player => GameObject.Find("Player").transform;
    static string Scene => SceneManager.GetActiveScene().name;
    static Animator Worm => GameObject.Find("Worm").GetComponent<Animator>();

    static CinemachineBasicMultiChannelPerlin Noise =>
        GameObject.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>().GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();

    /// <summary>
    /// Holds the action at the vector (x, y), runs the engine for the given seconds, then releases
    /// it, so the input spans exactly that much game time.
    /// </summary>
    static void Hold(string action, float x, float y, float seconds)
    {
        var held = Player.GetComponent<PlayerInput>().actions[action];
        held.Hold(new Vector2(x, y));
        Engine.Run(seconds);
        held.Release();
    }

    static void Press(string action) => Hold(action, 0, 0, 0);

    // Walks straight to (x, z) at the player's speed of 2, with the camera at yaw 0.
    static void WalkTo(float x, float z)
    {
        // The direction is divided by its magnitude and held for magnitude / 2 seconds at speed 2.
        // For example, from the origin to (0, 4) the vector is (0, 0, 4), so the player holds (0,
        // 1) for 2 seconds.
        var way = new Vector3(x, 0, z) - Player.position;
        Hold("Move", way.x / way.magnitude, way.z / way.magnitude, way.magnitude / 2);
    }

    /// <summary>
    /// Roots at the pool at (0, 4) and waits 6.5 seconds; later tests count damage down from 120,
    /// so they rely on this wait filling the water that far.
    /// </summary>
    static void DrinkAtFirstPool()
    {
        WalkTo(0, 4);
        Press("OnRoot");
        Engine.Run(6.5f);
    }

    static bool RunUntil(Func<bool> condition, float seconds)
    {
        // Steps at most seconds × 60 frames (for example 600 for 10 seconds) and stops early once
        // the condition holds. The check is repeated on return, so a condition that becomes true
        // on the last frame still counts.
        for (int frame = 0; frame < seconds * 60 && !condition(); frame++) Engine.Step();
        return condition();
    }

    [Fact]
    public void Menus_LoadTheNextSceneOnAKeyOrGamepadAndQuitOnEscape()
    {
        Engine.Start("MainMenu");
        Engine.HoldKey(KeyCode.Space, true);
        Engine.Step();
        Assert.Equal("Level", Scene);

        Engine.Start("Victory");
        // A gamepad with a button pressed, rather than a key, moves Victory on to MainMenu.
        Gamepad.current = new Gamepad { pressed = true };
        Engine.Step();
        Assert.Equal("MainMenu", Scene);

        Engine.Start("GameOver");
        Engine.HoldKey(KeyCode.Escape, true);
        Engine.Step();
        // Escape only requests a quit; the scene stays GameOver.
        Assert.True(Engine.quitRequested);
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void Walk_FollowsTheCameraYawOnlyWhenFree()
    {
        // Holding forward for 1 second at speed 2 moves z to 2, with the model's
        // movement_magnitude at 1.
        Hold("Move", 0, 1, 1);
        Assert.Equal(2, Player.position.z, 0.05);
        Assert.Equal(1, GameObject.Find("Model").GetComponent<Animator>().GetFloat("movement_magnitude"));

        // With the camera turned to yaw 90, the same forward input now moves the player along +x.
        GameObject.Find("Main Camera").transform.eulerAngles = new Vector3(0, 90, 0);
        Hold("Move", 0, 1, 1);
        Assert.Equal(2, Player.position.x, 0.05);

        // Once the carrot is OnRoot, x stays at 2, so movement is ignored.
        Manager.carrotState = GameManager.CarrotState.OnRoot;
        Hold("Move", 0, 1, 1);
        Assert.Equal(2, Player.position.x, 0.05);
    }

    [Fact]
    public void Turn_LooksFiveTimesFasterButAMouseOverHalfWins()
    {
        // Half a second of full stick Look turns the player 150 degrees.
        Hold("Look", 1, 0, 0.5f);
        Assert.Equal(150, Player.eulerAngles.y, 0.5);

        var mouse = Player.GetComponent<PlayerInput>().actions["LookMouse"];
        // With the mouse held at 0.6, above half, the same half second adds only 18 degrees, from
        // 150 to 168.
        mouse.Hold(new Vector2(0.6f, 0));
        Hold("Look", 1, 0, 0.5f);
        Assert.Equal(168, Player.eulerAngles.y, 0.5);
    }

    [Fact]
    public void Exit_LoadsTheMainMenu()
    {
        Press("Exit");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void Drink_FillsTo120UntilOnRootStopsItThenUsesUpThePool()
    {
        WalkTo(0, 4);
        var pool = GameObject.Find("Water");
        // Standing at (0, 4) puts the player in range of the pool, so the interaction becomes
        // Water.
        Assert.Equal(GameManager.InteractionState.Water, Manager.interactionState);

        Press("OnRoot");
        Engine.Run(1);
        // A second OnRoot press after 1 second stops the drinking with 22 water.
        Press("OnRoot");
        var stopped = Manager.CarrotWater;
        Assert.Equal(22, stopped);
        Engine.Run(1);
        Assert.Equal(GameManager.CarrotState.Free, Manager.carrotState);
        Assert.False(Manager.playerIsDrinking);
        // A further second with no drinking leaves the water at 22.
        Assert.Equal(stopped, Manager.CarrotWater);

        Press("OnRoot");
        Assert.Equal(GameManager.CarrotState.Drinking, Manager.carrotState);
        Engine.Run(6);
        // A new press fills the water to 120. The pool then tests false because a destroyed Unity
        // object converts to false.
        Assert.Equal(120, Manager.CarrotWater);
        Assert.False(pool);
        Assert.Equal(GameManager.CarrotState.Free, Manager.carrotState);
        Assert.False(Manager.playerIsDrinking);
    }

    [Fact]
    public void RootInTheSun_TurnsTheModelsAndTurnsWaterIntoSize()
    {
        DrinkAtFirstPool();
        // (0, 10) is the sun spot; rooting there turns the Models to yaw 180.
        WalkTo(0, 10);
        Press("OnRoot");
        Assert.Equal(GameManager.CarrotState.OnRoot, Manager.carrotState);
        Assert.Equal(180, GameObject.Find("Models").transform.eulerAngles.y, 0.5);
        // The leaf's isPrayingToSun flag is only checked after one more frame.
        Engine.Step();
        Assert.True(GameObject.Find("leaf").GetComponent<Animator>().GetBool("isPrayingToSun"));

        Engine.Run(1);
        // After 1 second the water drops from 120 to 102, and water plus size stays 120, so 18
        // units moved from water into size.
        Assert.Equal(102, Manager.CarrotWater, 0.5);
        Assert.Equal(120, Manager.CarrotWater + Manager.CarrotSize, 0.1);

        Press("OnRoot");
        Assert.Equal(GameManager.CarrotState.Free, Manager.carrotState);
        // Comparing the sine of the yaw accepts both 0 and 360 degrees, so wrap-around cannot fail
        // the check.
        Assert.Equal(0, Math.Sin(GameObject.Find("Models").transform.eulerAngles.y * Math.PI / 180), 0.01);
        var standing = Manager.CarrotWater;
        Engine.Run(0.5f);
        Assert.Equal(standing, Manager.CarrotWater);
    }

    [Fact]
    public void Grow_ShowsTheAdultAt360AndWinsAt480()
    {
        // One frame at size 360 swaps both child and leaf models for their big versions; one frame
        // at 480 loads Victory.
        Manager.CarrotSize = 360;
        Engine.Step();
        Assert.NotNull(GameObject.Find("Modelbig"));
        Assert.NotNull(GameObject.Find("leafbig"));
        Assert.Null(GameObject.Find("Model"));
        Assert.Null(GameObject.Find("leaf"));

        Manager.CarrotSize = 480;
        Engine.Step();
        Assert.Equal("Victory", Scene);
    }

    [Fact]
    public void Muscle_SwitchesBetweenTheModels()
    {
        Press("OnMuscle");
        Assert.Equal(GameManager.CarrotModel.Adult, Manager.carrotModel);
        Assert.NotNull(GameObject.Find("Modelbig"));
        Assert.Null(GameObject.Find("Model"));

        Press("OnMuscle");
        Assert.NotNull(GameObject.Find("Model"));
        Assert.Null(GameObject.Find("Modelbig"));
    }

    [Fact]
    public void Damage_TakesWaterAndLoadsGameOverAtZero()
    {
        DrinkAtFirstPool();
        WalkTo(4, 0);
        // While the player stands at (4, 0), the worm popping out takes 15 water (120 to 105) and
        // sets the Hit animator flag.
        Worm.Play("Worm|Pop_Out");
        Engine.Run(0.1f);
        Assert.Equal(105, Manager.CarrotWater);
        Assert.True(GameObject.Find("Hit").GetComponent<Animator>().GetBool("Hit"));
        Assert.Equal("Level", Scene);

        // With only 15 water left, popping the worm in and out again brings the water to zero, and
        // that loads GameOver.
        Manager.CarrotWater = 15;
        Worm.Play("Worm|Pop_In");
        Engine.Step();
        Worm.Play("Worm|Pop_Out");
        Engine.Run(0.1f);
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void Beetle_PatrolsChasesAndHitsOnceUntilItReachesAWaypoint()
    {
        var beetle = GameObject.Find("Beetle").transform;
        // Before the player moves, the beetle patrols: z is 3 after 1 second, and after 3.5
        // seconds it is at x −10, z about 1.4.
        Engine.Run(1);
        Assert.Equal(3, beetle.position.z, 0.1);
        Engine.Run(2.5f);
        Assert.Equal(-10, beetle.position.x);
        Assert.Equal(1.4, beetle.position.z, 0.2);

        DrinkAtFirstPool();
        // (−7, 3) is inside the beetle's chase range, so it hits once for 10 water.
        WalkTo(-7, 3);
        Assert.True(RunUntil(() => Manager.CarrotWater < 120, 10));
        Assert.Equal(110, Manager.CarrotWater);
        // No second hit comes until the beetle reaches one of its waypoints, (−10, 0) or (−10, 6);
        // after that it hits again, taking the water to 100.
        Assert.True(RunUntil(() => new[] { 0f, 6f }.Any(z => Vector3.Distance(beetle.position, new Vector3(-10, 0, z)) < 0.1f), 10));
        Assert.Equal(110, Manager.CarrotWater);
        Assert.True(RunUntil(() => Manager.CarrotWater < 110, 10));
        Assert.Equal(100, Manager.CarrotWater);
    }

    [Fact]
    public void Bunny_StompsTheSunSpotTwoSecondsAfterRootingFallsAndReturns()
    {
        var bunny = GameObject.Find("Bunny").transform;
        DrinkAtFirstPool();
        WalkTo(0, 10);
        Press("OnRoot");
        // The bunny's stomp is timed from this root. It still lands on (0, 10) two seconds later,
        // even though the player unroots after 0.5 seconds and steps away.
        var rooted = Time.time;
        Engine.Run(0.5f);
        Press("OnRoot");
        WalkTo(0, 8);

        Assert.True(RunUntil(() => bunny.position.z == 10 && bunny.position.x == 0, 3));
        Assert.Equal(2, Time.time - rooted, 0.05);
        Assert.Equal(2, Noise.m_AmplitudeGain);
        Engine.Run(1);
        Assert.True(GameObject.Find("Rabbit").GetComponent<Animator>().GetBool("Fall"));
        Engine.Run(5);
        // The positions are compared through ToString, whose two-decimal form absorbs float error
        // around (8, 0, 10).
        Assert.Equal(new Vector3(8, 0, 10).ToString(), bunny.position.ToString());
        Assert.Equal("Level", Scene);
    }

    [Fact]
    public void Bunny_HitsThePlayerStillRootedThroughRabbitCollition()
    {
        DrinkAtFirstPool();
        WalkTo(0, 10);
        Press("OnRoot");
        // A player still rooted when the stomp lands 2 seconds later loses 20, so water plus size
        // falls from 120 to 100 without leaving Level.
        Engine.Run(2.1f);
        Assert.Equal(100, Manager.CarrotWater + Manager.CarrotSize, 0.1);
        Assert.Equal("Level", Scene);
    }

    [Fact]
    public void Worm_HurtsOnlyAfterPoppingOut()
    {
        DrinkAtFirstPool();
        WalkTo(4, 0);
        // Standing beside the worm for 1 second costs nothing until it pops out.
        Engine.Run(1);
        Assert.Equal(120, Manager.CarrotWater);

        Worm.Play("Worm|Pop_Out");
        Engine.Run(1);
        Assert.Equal(105, Manager.CarrotWater);

        Worm.Play("Worm|Pop_In");
        Engine.Step();
        // Two frames after the worm is set to Idle_Out, another 15 water is gone (105 to 90), so
        // that state also hurts.
        Worm.Play("Worm|Idle_Out");
        Engine.Step();
        Engine.Step();
        Assert.Equal(90, Manager.CarrotWater);
    }

    [Fact]
    public void Hud_BarsFollowWaterAndSize()
    {
        DrinkAtFirstPool();
        Manager.CarrotSize = 50;
        Engine.Step();
        Assert.Equal(120, GameObject.Find("WaterBar").GetComponent<Slider>().value);
        Assert.Equal(50, GameObject.Find("CarrotBar").GetComponent<Slider>().value);
    }

    [Fact]
    public void CameraShake_EndsAfterItsTime()
    {
        WalkTo(0, 4);
        // Rooting at the pool sets the noise amplitude and frequency to 2; they are still 2 at 0.2
        // seconds and back to 0 by 0.3 seconds.
        Press("OnRoot");
        Assert.Equal(2, Noise.m_AmplitudeGain);
        Assert.Equal(2, Noise.m_FrequencyGain);
        Engine.Run(0.2f);
        Assert.Equal(2, Noise.m_AmplitudeGain);
        Engine.Run(0.1f);
        Assert.Equal(0, Noise.m_AmplitudeGain);
        Assert.Equal(0, Noise.m_FrequencyGain);
    }

    [Fact]
    public void Gizmos_ShowTheBeetleSightAndItsWaypoints()
    {
        // The shapes are turned into strings so that color, center and radius can be matched
        // together: a red wire sphere of radius 4 on the beetle and blue spheres of radius 0.5 on
        // both waypoints.
        var shapes = Engine.DrawGizmos().Select(g => $"{g.shape} {g.color} {g.center} {g.radius}").ToList();
        var beetle = GameObject.Find("Beetle").transform.position;
        Assert.Contains($"wire sphere {Color.red} {beetle} 4", shapes);
        Assert.Contains($"sphere {Color.blue} (-10.00, 0.00, 0.00) 0.5", shapes);
        Assert.Contains($"sphere {Color.blue} (-10.00, 0.00, 6.00) 0.5", shapes);
    }

    [Fact]
    public void Wait_ResumesTheCallerOnlyAfterItsTime()
    {
        var resumed = false;
        IEnumerator Caller()
        {
            yield return GameManager.Wait(1);
            resumed = true;
        }
        Manager.StartCoroutine(Caller());
        // Wait(1) has not resumed the coroutine at 0.95 seconds, but it has by 1.05 seconds.
        Engine.Run(0.95f);
        Assert.False(resumed);
        Engine.Run(0.1f);
        Assert.True(resumed);
    }

    [Fact]
    public void OnRoot_WithNoInteractionChangesNoState()
    {
        // At the spawn point no interaction is in range, so OnRoot leaves the state, the model's
        // yaw and the camera noise unchanged.
        Press("OnRoot");
        Assert.Equal(GameManager.CarrotState.Free, Manager.carrotState);
        Assert.False(Manager.playerIsDrinking);
        Assert.Equal(0, GameObject.Find("Models").transform.eulerAngles.y, 0.01);
        Assert.Equal(0, Noise.m_AmplitudeGain);
    }
}
