using UnityEngine;

/// <summary>
/// Damages the player once per trigger entry, so a player standing inside the bunny's trigger is
/// not hit again until it leaves and re-enters.
/// </summary>
public class RabbitCollition : MonoBehaviour
{
    [SerializeField] private float BunnyDamage;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.CompareTag("Player")) // if player is colliding
        {
            GameManager.Instance.DoDamage(BunnyDamage); // Call Do damage from GM
        }
    }
}
