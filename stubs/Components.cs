// Stand-in for Unity's built-in components and statics: Physics and its colliders, Animator, Camera and Gizmos.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new(0, -9.81f, 0);
    }

    /// <summary>A sphere around its transform's position, for the engine's trigger checks.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual float Radius => 0f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius => radius;
    }

    /// <summary>The ground is the plane y = 0: a move never goes below it, and ending on it grounds the controller.</summary>
    public class CharacterController : Collider
    {
        public float radius = 0.5f;

        internal override float Radius => radius;

        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            var target = transform.position + motion;
            isGrounded = target.y <= 0;
            if (isGrounded) target.y = 0;
            transform.position = target;
        }
    }

    /// <summary>Holds its parameters and, as the host's stand-in for clips, the state last played.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new();
        string state = "";

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetTrigger(string name) => parameters[name] = true;

        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out var value) ? (float)value : 0f;

        public void Play(string stateName) => state = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new(state);
    }

    public readonly struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    /// <summary>Records each shape drawn, for the host to show.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) => Engine.gizmos.Add(("sphere", color, center, radius));

        public static void DrawWireSphere(Vector3 center, float radius) => Engine.gizmos.Add(("wire sphere", color, center, radius));
    }
}
