using System.Collections;
using UnityEngine;

/// <summary>
/// A water pool or sun spot zone; water pools shrink as the player drinks and are destroyed once
/// their amount is used up.
/// </summary>
public class TriggerEnter : MonoBehaviour
{
    [SerializeField] private GameManager.InteractionState _interactionState; // Calls interaction state from GM
    /// <summary>
    /// The water a pool holds, measured as the player's water gain since entering.
    /// </summary>
    [SerializeField] private float pool = 120f;
    public bool isActive = false; // Boolean to check if it's active or not
    private float startWater;

    private Vector3 originalLocalScale;
    private float myRelativeScale = 1;
    private float waterDrunk = 0;
    private bool isGrowing = false; // True while ConsumeWaterAndGrow runs

    void Start() // Start is called before the first frame update
    {
        // Delayed so BunnyEnemie.Instance is assigned first.
        Invoke("Suscribe", 0.5f); // Subscribe to the bunny after a short delay
        originalLocalScale = transform.localScale;

    }
    public void DecreaseScale(float objectScaleSpeed)
    {
        myRelativeScale -= Time.deltaTime * objectScaleSpeed; // Reduce scale over time
        // The cube root turns a linear drop in volume into a uniform scale, for example a relative
        // volume of 0.125 gives half the size.
        transform.localScale = originalLocalScale * Mathf.Pow(myRelativeScale, 1.0f / 3.0f); // Make reduce uniform to cube
    }
    private void Suscribe()
    {
        if (_interactionState == GameManager.InteractionState.SunLight)
        {
            BunnyEnemie.Instance.SuscribePosition(this); // Suscribe position if object is sun spot
        }


    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.CompareTag("Player")) // Check if the object that is touching this, is the player
        {
            // Entry water is the baseline the drunk amount is measured from, so leaving and coming
            // back restarts the count from zero.
            startWater = GameManager.Instance.CarrotWater; // Trigger water effect
            Debug.Log(pool);

        }

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.transform.CompareTag("Player")) // Check if the object that is touching this, is the player
        {
            GameManager.Instance.interactionState = _interactionState; // Interaction state from GM is set here
            isActive = true; // Active collision and disable when player is not in
            // waterDrunk is only updated while drinking, so the pool is destroyed on a later frame
            // where drinking stops or waterDrunk has passed pool.
            if (GameManager.Instance.playerIsDrinking && waterDrunk <= pool && _interactionState == GameManager.InteractionState.Water && !GameManager.Instance.isFullOfWater) // Conditionals for water drinking
            {
                waterDrunk = GameManager.Instance.CarrotWater - startWater; // Current water less the water on entry (how much player drink)
                DecreaseScale(.35f); // Change size of pool
            }
            else
            {
                if (waterDrunk >= pool) // Destroy effect
                {
                    Destroy(gameObject, 0.1f); // Dstory after 0.1s

                }
            }
            if (_interactionState == GameManager.InteractionState.SunLight && GameManager.Instance.CarrotWater > 0 && GameManager.Instance.carrotState == GameManager.CarrotState.OnRoot && !isGrowing) // Condictionals on sun light
            {
                // Only one coroutine runs at a time, so drain and growth keep their pace.
                isGrowing = true;
                StartCoroutine(ConsumeWaterAndGrow()); // Consume water and grow 
            }
        }
    }
    void OnTriggerExit(Collider other)
    {

        // Any collider leaving clears the player's interaction state, not just the player.
        GameManager.Instance.interactionState = GameManager.InteractionState.None; // Here we restore the state of interaction without touching it
        isActive = false; // At exit we put in false the boolean for touching

    }

    IEnumerator ConsumeWaterAndGrow() // Here we create the loop corutine
    {
        
            while (GameManager.Instance.carrotState == GameManager.CarrotState.OnRoot) // Only while the player stays rooted
            {
                // Moves 0.3 water into 0.3 size each step, so size grows by as much water as is
                // spent.
                GameManager.Instance.CarrotWater -= 0.3f; // Remove water to grow
                GameManager.Instance.CarrotSize += 0.3f; // Grow until

                if (GameManager.Instance.CarrotWater < 0) // Restore to original
                {
                    break;
                }

                yield return new WaitForSeconds(0.01f); // Frequency of game
            }
            isGrowing = false;
    }
    /// <summary>
    /// Removes the spot from the bunny list and puts the player back into Free, whatever it was
    /// doing.
    /// </summary>
    private void OnDestroy()
    {
        BunnyEnemie.Instance.Desuscribe(this); // On destroy this effect there is a Bunny that he has to follow. If not, he will remain in this point forever
        GameManager.Instance.playerIsDrinking = false; // Remove drinking mode
        GameManager.Instance.carrotState = GameManager.CarrotState.Free; // Remove drinking mode
    }
}
