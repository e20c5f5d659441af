// Stand-in for Unity's Input System package: PlayerInput, an action asset read from its .inputactions JSON, actions the host holds, and Gamepad.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        public InputActionAsset actions;
    }

    public class InputActionAsset
    {
        readonly List<InputAction> actions = new();

        /// <summary>Reads the actions of every map of an asset in Unity's JSON form.</summary>
        public static InputActionAsset FromJson(string json)
        {
            var asset = new InputActionAsset();
            using var document = JsonDocument.Parse(json);
            foreach (var map in document.RootElement.GetProperty("maps").EnumerateArray())
                foreach (var action in map.GetProperty("actions").EnumerateArray())
                    asset.actions.Add(new InputAction(action.GetProperty("name").GetString()));
            return asset;
        }

        public InputAction this[string actionNameOrId] =>
            actions.FirstOrDefault(a => string.Equals(a.name, actionNameOrId, StringComparison.OrdinalIgnoreCase))
            ?? throw new KeyNotFoundException($"Cannot find action '{actionNameOrId}'");
    }

    public class InputAction
    {
        Vector2 value;
        bool held;
        int heldSince;

        public InputAction(string name) => this.name = name;

        public string name { get; }

        /// <summary>True only in the first frame of a press.</summary>
        public bool triggered => held && heldSince == Engine.frame;

        public T ReadValue<T>() where T : struct => held && value is T read ? read : default;

        /// <summary>The host presses the action from the next frame on, with the value it reads.</summary>
        public void Hold(Vector2 value)
        {
            if (!held) heldSince = Engine.frame + 1;
            held = true;
            this.value = value;
        }

        public void Release() => held = false;
    }

    /// <summary>current is null until the host connects one; pressed is any button held.</summary>
    public class Gamepad
    {
        public static Gamepad current;
        public bool pressed;

        public bool IsPressed() => pressed;
    }
}
