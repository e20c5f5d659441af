// The host's loop: starts in MainMenu, runs typed commands (see README) and prints one status line after each.
using System;
using System.Globalization;
using Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Engine.Start("MainMenu");
Console.WriteLine(Status());
string line;
while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        Run(words);
    }
    catch (Exception e)
    {
        Console.WriteLine($"{e.GetType().Name}: {e.Message}");
    }
    Console.WriteLine(Status());
}

static void Run(string[] words)
{
    float Number(int index) => words.Length > index ? float.Parse(words[index]) : 0f;
    switch (words[0])
    {
        case "wait":
            Engine.Run(Number(1));
            break;
        case "key":
            var key = Enum.Parse<KeyCode>(words[1], true);
            Engine.HoldKey(key, true);
            Engine.Run(Number(2));
            Engine.HoldKey(key, false);
            break;
        case "play":
            GameObject.Find(words[1]).GetComponent<Animator>().Play(words[2]);
            break;
        case "gizmos":
            foreach (var gizmo in Engine.DrawGizmos()) Console.WriteLine(gizmo);
            break;
        default:
            var action = GameObject.Find("Player")?.GetComponent<PlayerInput>().actions[words[0]]
                ?? throw new InvalidOperationException($"no player input in {SceneManager.GetActiveScene().name}");
            var axes = words.Length > 2;
            action.Hold(axes ? new Vector2(Number(1), Number(2)) : default);
            Engine.Run(Number(axes ? 3 : 1));
            action.Release();
            break;
    }
}

static string Status()
{
    var scene = SceneManager.GetActiveScene().name;
    var status = $"t={Time.time:F2} scene={scene}";
    var manager = GameManager.Instance;
    if (scene != "Level" || !manager) return status;
    var player = manager.PlayerObject.transform;
    var noise = GameObject.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>().GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
    return status + $" state={manager.carrotState} interaction={manager.interactionState}" +
        $" water={manager.CarrotWater:F1} size={manager.CarrotSize:F1}" +
        $" bars={GameObject.Find("WaterBar").GetComponent<Slider>().value:F1}/{GameObject.Find("CarrotBar").GetComponent<Slider>().value:F1}" +
        $" model={(GameObject.Find("Model") ?? GameObject.Find("Modelbig"))?.name}" +
        $" player={player.position} yaw={player.eulerAngles.y:F1} models={GameObject.Find("Models").transform.eulerAngles.y:F1}" +
        $" shake={noise.m_AmplitudeGain}/{noise.m_FrequencyGain}" +
        $" bunny={GameObject.Find("Bunny").transform.position} beetle={GameObject.Find("Beetle").transform.position}";
}
