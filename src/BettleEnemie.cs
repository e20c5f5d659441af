using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Patrols its waypoints in a loop, chases the player inside beetleSight and deals damage at most
/// once per waypoint reached.
/// </summary>
public class BettleEnemie : MonoBehaviour
{
    [SerializeField] private float enemieSpeed;
    private NavMeshAgent agent;
    private int currentWaypoint = 0; // Start in waypoint 0
    private Transform playerPos; //Target
    private bool attacking = false;
    [SerializeField] private float bettleDamage;
    [SerializeField] private List<Transform> waypoints;
    private Vector3 nextWaypoint;
    [SerializeField] private float beetleSight; // Distance for beetle to detect player
    [SerializeField] private float attackDistance; // Distance for beetle to attack
    private bool hasAttack = false;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // Needs at least one waypoint in the list, or Start throws.
        nextWaypoint = waypoints[0].position; // Get position of waypoint
        currentWaypoint = 0;
        agent.speed = enemieSpeed;
        MoveAgent();
    }
    void Update()
    {
        MoveAgent();
        LookForPlayer();
    }
    private void LookForPlayer() // Function to check if we find player
    {
        if (playerPos != null)
        {
            // Once hasAttack is set the beetle stops chasing and goes back to patrolling until it
            // reaches a waypoint again.
            if (Vector3.Distance(transform.position, playerPos.position) < beetleSight && !hasAttack) // Check distance and attack witout attacking before
            {
                AttackPlayer();
                agent.destination = playerPos.position;
            }
            else
            {
                attacking = false; // We are not attacking
            }
        }
        else
        {
            // The player is looked up lazily, so the check is skipped on frames before the
            // GameManager instance exists.
            playerPos = GameManager.Instance.PlayerObject.transform; // Call player
        }
    }

    private void AttackPlayer() // Do damage
    {
        attacking = true; // We are attacking
        if (Vector3.Distance(transform.position, playerPos.position) < attackDistance && !hasAttack) // Check distnace and if we had attack before
        {
            hasAttack = true;
            GameManager.Instance.DoDamage(bettleDamage); // Do damage
        }
    }
    private void MoveAgent() // Move throw waypoints
    {
        // While chasing, the patrol destination is not reapplied, so the chase destination set in
        // LookForPlayer holds.
        if (!attacking) // If we are not attacking
        {


            if (agent != null) // Call navmeshagent
            {
                // With a single waypoint no destination is ever set from here, so the agent only
                // moves while chasing.
                if (waypoints.Count > 1)
                {
                    agent.destination = nextWaypoint; // Call target with worldposition
                }
            }

            // The 0.1 threshold assumes the agent can get that close to the waypoint; a larger
            // stopping distance would keep it from ever advancing.
            if (Vector3.Distance(transform.position, waypoints[currentWaypoint].position) < 0.1f) // Check distance to target
            {
                // Reaching a waypoint re-arms the one-hit attack.
                hasAttack = false;
                if (currentWaypoint < waypoints.Count - 1) // Not yet on the last waypoint
                {
                    currentWaypoint += 1;  // Next waypoint
                    nextWaypoint = waypoints[currentWaypoint].position; // Change waypoint
                }
                else
                {
                    currentWaypoint = 0; // Go to first waypoint
                    nextWaypoint = waypoints[currentWaypoint].position; // Change waypoint
                }
            }
        }
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, beetleSight);
    }
}
