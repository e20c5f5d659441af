using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

/// <summary>
/// Singleton that holds water and size, runs the carrot state machine and loads the victory and
/// game over scenes.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance; // Instance
    [HideInInspector] public CarrotState carrotState; // Enum for carrot state
    [HideInInspector] public InteractionState interactionState; // Enum for interaction state
    private GameObject playerObject;

    private float carrotSize;
    private float carrotWater;

    public CarrotModel carrotModel = CarrotModel.Child; // Enum for model size
    public bool playerIsDrinking = false; // Boolean to set player is probing some liquid

    [SerializeField] private float waterAdded; // Amount of liquid added
    [SerializeField] private float growthLapse; // Growing speed
    [SerializeField] private float growthAmount;
    [SerializeField] private Animator _hitAnimation;

    [HideInInspector] public bool isFullOfWater = false; // Boolean to set if player is already full

    [SerializeField] private GameObject carrotGameObject;
    [SerializeField] private GameObject leafGameObject;
    [SerializeField] private GameObject carrotBigGameObject;
    [SerializeField] private GameObject leafBigGameObject;

    [HideInInspector] public bool isRotated = false;

    private bool isWaterGrowing = false; // True while the WaterGrowth coroutine runs
    private bool hasGrownToAdult = false; // True once the size has turned the carrot into the adult
    private bool isLoadingScene = false; // True once the victory or game over scene is loading

    public PlayerInput _playerInput;

    public GameObject PlayerObject
    {

        get { return playerObject; } 

    }

    public float CarrotSize
    {
        get { return carrotSize; }
        set { carrotSize = value; }
    }

    public float CarrotWater
    {

        get { return carrotWater; }
        set { carrotWater = value; }

    }

    /// <summary>
    /// Runs in Awake so PlayerObject is set before other scripts read it in Start or Update.
    /// </summary>
    void Awake() // Awake so the player is found before the other scripts start
    {
        playerObject = GameObject.Find("Player");
    }
    void Start()
    {

        carrotState = CarrotState.Free; // At the start of game: carrot is free
        // Instance is only set in Start, so other scripts that read it in their own Start may see
        // null depending on execution order.
        Instance = this;
        interactionState = InteractionState.None; // At the start of game: not interacting
        carrotState = CarrotState.Free; // At the start of game: not doing any action
    }

    void Update()
    {
        
        // Only the active model can be found, so whichever of the small or big stem is enabled
        // gets picked; if neither is, the calls below throw.
        GameObject stem = GameObject.Find("Model") ? GameObject.Find("Model") : GameObject.Find("Modelbig"); // Find the active stem model
        GameObject leaf = GameObject.Find("leaf") ? GameObject.Find("leaf") : GameObject.Find("leafbig");

        switch (carrotState)
        {
            case CarrotState.Free:
                // Stopping by name matches the coroutine started with a string, and it runs on
                // every Free frame.
                StopCoroutine("WaterGrowth"); // Stop Drinking on Free state
                isWaterGrowing = false;
                stem.GetComponent<Animator>().SetBool("isPrayingToSun", false); // Play animations for drinking
                leaf.GetComponent<Animator>().SetBool("isPrayingToSun", false);
                break;
            case CarrotState.Drinking:
                if (!isFullOfWater) // If it's not full enmty for drinking
                {
                    // Only one WaterGrowth runs, so water fills by waterAdded per growthLapse.
                    if (!isWaterGrowing)
                    {
                        StartCoroutine("WaterGrowth");
                        isWaterGrowing = true;
                    }
                    stem.GetComponent<Animator>().SetBool("isPrayingToSun", true); // Play animations for drinking
                    leaf.GetComponent<Animator>().SetBool("isPrayingToSun", true);
                }
                else
                {
                    carrotState = CarrotState.Free; // Player is not drinking if it's full
                    Instance.playerIsDrinking = false;
                }
                break;
            case CarrotState.OnRoot:
                stem.GetComponent<Animator>().SetBool("isPrayingToSun", true); // Play animation for consume sun light
                leaf.GetComponent<Animator>().SetBool("isPrayingToSun", true);
                break;
        }

        // The 119 full mark sits one under the 120 cap that WaterGrowth sets, so a full carrot
        // reads as 120.
        if (carrotWater >= 119)
        {

            isFullOfWater = true; // Change boolean if it's full

        }
        else
        {
            isFullOfWater = false; // Change boolean if it's free

        }
        // Loads the victory scene once the size reaches 480.
        if (carrotSize >= 480 && !isLoadingScene) // When carrot grows so much
        {
            isLoadingScene = true;
            SceneManager.LoadSceneAsync("Victory", LoadSceneMode.Single); // Go to win scene
        }
        // Upgrades from Child to Adult once; switching back is left to the player's toggle.
        if(carrotSize >= 360 && carrotModel == CarrotModel.Child && !hasGrownToAdult) // When carrot grows mid amount
        {
           hasGrownToAdult = true;
           carrotModel = CarrotModel.Adult;
           ChangeCarrotModel(CarrotModel.Adult); // Change to adult
        }

    }


    /// <summary>
    /// Exactly one of the two model pairs ends up active, which the Find calls in Update depend on;
    /// passing None turns them all off.
    /// </summary>
    public void ChangeCarrotModel(CarrotModel currentModel) // We use this function to set the player model
    {
        carrotGameObject.SetActive(currentModel == CarrotModel.Child); // Set child
        leafGameObject.SetActive(currentModel == CarrotModel.Child);
        carrotBigGameObject.SetActive(currentModel == CarrotModel.Adult); // Set adult
        leafBigGameObject.SetActive(currentModel == CarrotModel.Adult);
    }

    IEnumerator WaterGrowth() // Here we manage the growth of the carrot when it's drinking
    {
                while (true) // Try to set the carrot if true
                {
                    carrotWater += waterAdded; // Add water

                    // isFullOfWater is refreshed only in Update, so the coroutine can add one more
                    // step before it sees it and clamps to 120.
                    if (isFullOfWater) // If full
                    {
                    carrotWater = 120; // Just in case go out
                        yield break; // Lasty return so cnanot go out
                    }

                    yield return new WaitForSeconds(growthLapse); // Growth frequency
                }
    }
    
    public void DoDamage(float amount) // Set damage from eveyrthing damageable
    {
        if (isLoadingScene) // No more hits once the game over or victory scene is loading
        {
            return;
        }
        carrotWater -= amount; // Remove water
        _hitAnimation.SetTrigger("Hit"); // Play the hit animation
        // At or below zero water the game over scene loads.
        if (carrotWater <= 0)
        {
            isLoadingScene = true;
            SceneManager.LoadSceneAsync("GameOver", LoadSceneMode.Single); // Go to GameOver Scene
        }
    }

    /// <summary>
    /// Yields only inside its own coroutine, so a caller has to yield on it to actually wait.
    /// </summary>
    public static IEnumerator Wait(float seconds) // Wait coroutine
    {
        yield return new WaitForSeconds(seconds);
    }

    public enum InteractionState // Definition of interaction state
    {
        Water,
        SunLight,
        None
    }
    public enum CarrotState // Definition of carrot state
    {
        Free,
        Drinking,
        OnRoot
    }
    public enum CarrotModel // Definition of carrot model
    {
        Child,
        Adult,
        None
    }
}
