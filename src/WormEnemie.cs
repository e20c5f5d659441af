using UnityEngine;

/// <summary>
/// Can only hurt the player while its animation shows it above ground.
/// </summary>
public class WormEnemie : MonoBehaviour
{
    [SerializeField] private float wormDamage;
    private Animator _animator;
    private SphereCollider _sphereCollider;


    void Start()
    {
        // The animator is looked up on the parent, which also covers this object itself.
        _animator = GetComponentInParent<Animator>();  // Get animator of worm
        _sphereCollider = GetComponent<SphereCollider>(); // Get Collider of worm
    }

    private void Update()
    {

        if (_animator != null) // If animator is active
        {

             // The state names must match the animator states exactly; any other state leaves the
             // collider as it was.
             if ( _animator.GetCurrentAnimatorStateInfo(0).IsName("Worm|Idle_Out") || _animator.GetCurrentAnimatorStateInfo(0).IsName("Worm|Pop_Out") ) // Track Idle out and pop out animation
                {
                _sphereCollider.enabled = true; // Enable collider
                 }
            else if (_animator.GetCurrentAnimatorStateInfo(0).IsName("Worm|Pop_In") || _animator.GetCurrentAnimatorStateInfo(0).IsName("Worm|Idle_In" )) // Track Pop in and Idle in animation
                {
                _sphereCollider.enabled = false; // Disable collider on Pop in 
                 }



        }
    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.transform.CompareTag("Player")) // Verify it's player
        {
            GameManager.Instance.DoDamage(wormDamage); // Do damage from GM
        }
    }

}
