using UnityEngine;

public class Waypoint : MonoBehaviour
{
    /// <summary>
    /// Draws a fixed 0.5 radius marker so waypoints can be seen in the editor.
    /// </summary>
    private void OnDrawGizmos() // Get size of gizmo for orientation
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, .5f);
    }
}
