using UnityEngine;

/// <summary>
/// Action names have to match the actions in the PlayerInput asset exactly, or the lookups fail.
/// </summary>
public static class ActionsConstants // Order the input system for the actions
{
    public const string ACTION_PLAYER_ON_ROOT = "OnRoot"; // ROOT
    public const string ACTION_PLAYER_MOVE = "Move"; // LEFT JOYSTICK
    public const string ACTION_PLAYER_CLICK = "Click";
    public const string ACTION_PLAYER_EXIT = "Exit";
    public const string ACTION_PLAYER_LOOK = "Look"; // RIGHT JOYSTICK 
    public const string ACTION_PLAYER_LOOK_MOUSE = "LookMouse"; // OUR MOUSE
}
