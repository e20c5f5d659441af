using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stomps the sun spot the player is rooted on, two seconds after rooting, then goes back to its
/// start position.
/// </summary>
public class BunnyEnemie : MonoBehaviour
{
    private List<TriggerEnter> sunPositions = new List<TriggerEnter>(); // Create list with premade class
    /// <summary>
    /// Set in Start, so TriggerEnter waits half a second before subscribing to make sure this is
    /// assigned.
    /// </summary>
    public static BunnyEnemie Instance;
    private Vector3 startPos;
    private Animator animator;
    [SerializeField] private CameraController controller; // Call Camera controller
    private Transform positionToMove;
    private bool bunnyIsComing = false;
    public bool playerGettingSun = false;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this; // Call this instance
        startPos = transform.position; // Get current position
        animator = GetComponentInChildren<Animator>();
    }

    public void SuscribePosition(TriggerEnter trigger)
    {
        
        sunPositions.Add(trigger);
        
    }
    public void Desuscribe(TriggerEnter trigger)
    {
        sunPositions.Remove(trigger); // Remove on list > Remove point to stomp
        Debug.Log("here");
    }
    private void Update()
    {
        // Checks every subscribed sun spot, but bunnyIsComing makes sure only the first active one
        // gets a stomp per cycle.
        foreach (var position in sunPositions) // FOR = Iterator for positions in scene
        {
            if (position.isActive)
            {
                if (playerGettingSun && !bunnyIsComing) // Create stomp when player is posing to sun light
                {

                    positionToMove = position.transform; // Save position
                    bunnyIsComing = true;
                    // bunnyIsComing stays true until SetUpAgain, so a full cycle lasts about 2 + 1
                    // + 5 = 8 seconds.
                    Invoke("Stomp", 2); // Call stomp method
                }
            }
        }
    }
    private void Stomp() // Create stomp
    {
        controller.Noise(2, 2, .3f); // Shake camera
        // Landing here can hit the player through the RabbitCollition trigger.
        transform.position = positionToMove.transform.position; // Move to position to stomp
        Invoke("CanAttackAgain", 1); // Reset bool for stomping
    }
    private void CanAttackAgain()
    {
        animator.SetTrigger("Fall"); // Play fall animation
        Invoke("SetUpAgain", 5); // Change position after 5 seconds
    }
    private void SetUpAgain()
    {
        bunnyIsComing = false; // Bool for stomp on false
        transform.position = startPos; // Set position to start Pos
    }
}
