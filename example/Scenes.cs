// The host's scenes: built in code, as Unity would load them from scene files, and registered by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", () => Menu("Level"));
        Engine.RegisterScene("Victory", () => Menu("MainMenu"));
        Engine.RegisterScene("GameOver", () => Menu("MainMenu"));
        Engine.RegisterScene("Level", Level);
    }

    static void Menu(string nextScene) => Set(new GameObject("SceneController").AddComponent<SceneController>(), ("nextScene", nextScene));

    /// <summary>Sets serialized fields by name, private ones included, as a scene file does.</summary>
    static void Set(object target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Spawn(string name, float x, float z, GameObject parent = null)
    {
        var spawned = new GameObject(name);
        spawned.transform.position = new Vector3(x, 0, z);
        spawned.transform.SetParent(parent?.transform);
        return spawned;
    }

    static void Trigger(GameObject owner)
    {
        var collider = owner.AddComponent<SphereCollider>();
        collider.isTrigger = true;
        collider.radius = 1;
    }

    static GameObject Model(string name, GameObject models, bool active)
    {
        var model = Spawn(name, 0, 0, models);
        model.AddComponent<Animator>();
        model.SetActive(active);
        return model;
    }

    static void Zone(string name, float x, float z, GameManager.InteractionState state)
    {
        var zone = Spawn(name, x, z);
        Set(zone.AddComponent<TriggerEnter>(), ("_interactionState", state), ("pool", 120f));
        Trigger(zone);
    }

    static Transform Waypoint(string name, float z)
    {
        var waypoint = Spawn(name, -10, z);
        waypoint.AddComponent<Waypoint>();
        return waypoint.transform;
    }

    static void Level()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var vcam = new GameObject("CM vcam1");
        vcam.AddComponent<CinemachineVirtualCamera>().AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        var cameraController = vcam.AddComponent<CameraController>();

        var player = Spawn("Player", 0, 0);
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        var asset = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerControls.inputactions"));
        player.AddComponent<PlayerInput>().actions = InputActionAsset.FromJson(asset);
        Set(player.AddComponent<PlayerMovementController>(), ("PlayerInput", player));
        Set(player.AddComponent<PlayerActionController>(), ("PlayerInput", player), ("cameraController", cameraController));
        var models = Spawn("Models", 0, 0, player);
        GameObject model = Model("Model", models, true), leaf = Model("leaf", models, true);
        GameObject modelBig = Model("Modelbig", models, false), leafBig = Model("leafbig", models, false);

        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<GUIController>();
        Spawn("WaterBar", 0, 0, canvas).AddComponent<Slider>();
        Spawn("CarrotBar", 0, 0, canvas).AddComponent<Slider>();
        var hit = Spawn("Hit", 0, 0, canvas).AddComponent<Animator>();
        Set(manager, ("waterAdded", 2f), ("growthLapse", 0.1f), ("_hitAnimation", hit), ("carrotGameObject", model),
            ("leafGameObject", leaf), ("carrotBigGameObject", modelBig), ("leafBigGameObject", leafBig));

        foreach (var x in new[] { 0f, -3f, 3f, 6f }) Zone("Water", x, 4, GameManager.InteractionState.Water);
        Zone("Sun", 0, 10, GameManager.InteractionState.SunLight);

        var bunny = Spawn("Bunny", 8, 10);
        Set(bunny.AddComponent<BunnyEnemie>(), ("controller", cameraController));
        Trigger(bunny);
        Set(bunny.AddComponent<RabbitCollition>(), ("BunnyDamage", 20f));
        Spawn("Rabbit", 8, 10, bunny).AddComponent<Animator>();

        var beetle = Spawn("Beetle", -10, 0);
        beetle.AddComponent<NavMeshAgent>();
        var waypoints = new List<Transform> { Waypoint("Waypoint1", 0), Waypoint("Waypoint2", 6) };
        Set(beetle.AddComponent<BettleEnemie>(), ("enemieSpeed", 3f), ("bettleDamage", 10f), ("beetleSight", 4f),
            ("attackDistance", 1f), ("waypoints", waypoints));

        var worm = Spawn("Worm", 5, 0);
        worm.AddComponent<Animator>().Play("Worm|Idle_In");
        var wormCollider = Spawn("WormCollider", 5, 0, worm);
        Trigger(wormCollider);
        Set(wormCollider.AddComponent<WormEnemie>(), ("wormDamage", 15f));
    }
}
