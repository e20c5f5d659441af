using UnityEngine;
using UnityEngine.InputSystem;


/// <summary>
/// Handles the root button that cycles between Free, Drinking and OnRoot, and the button that
/// toggles the model size.
/// </summary>
public class PlayerActionController : MonoBehaviour
{
    [SerializeField] private GameObject PlayerInput;
    private PlayerInput playerInput;
    [SerializeField] private CameraController cameraController;
    // Start is called before the first frame update
    void Start()
    {
        playerInput = PlayerInput.GetComponent<PlayerInput>();
    }

    // Update is called once per frame
    void Update()
    {
        CheckOnRoot();
        // Only the model is switched; size and the auto upgrade in GameManager do not change.
        if (playerInput.actions["OnMuscle"].triggered) // ON button we change the model of character with this.
        {
            GameManager.CarrotModel carrotModel = GameManager.CarrotModel.Child; // Default model
            switch (GameManager.Instance.carrotModel)
            {
                case GameManager.CarrotModel.Child:
                    carrotModel = GameManager.CarrotModel.Adult; // Child change to Adult
                    break;
                case GameManager.CarrotModel.Adult:
                    carrotModel = GameManager.CarrotModel.Child; // Adult change to child
                    break;

            }
            GameManager.Instance.carrotModel = carrotModel; // We got the carrot model
            GameManager.Instance.ChangeCarrotModel(carrotModel); // Change the model
        }


    }
    private void CheckOnRoot()
    {
        if (playerInput.actions[ActionsConstants.ACTION_PLAYER_ON_ROOT].triggered) // Check to turn on on root
        {
            // Depends on a scene object named "Models"; the 180 degree turns on entering and
            // leaving OnRoot cancel each other out.
            GameObject models = GameObject.Find("Models"); // Get 3D character
            switch (GameManager.Instance.carrotState) // It's conditionals in case, so we check every possibility
            {
                case GameManager.CarrotState.OnRoot: // When in on root              
                    GameManager.Instance.carrotState = GameManager.CarrotState.Free; // Now we are in free mode but we want to turn off the present mode
                    cameraController.Noise(2, 2, .25f); // Shaking the camera
                    GameManager.Instance.isRotated = true; // Rotate variable that not works
                    models.transform.RotateAround(models.transform.position, models.transform.up, 180); // Here we rotate the model of the character
                    break;
                case GameManager.CarrotState.Drinking:
                    GameManager.Instance.carrotState = GameManager.CarrotState.Free; // Now we are in free mode but we want to turn off the present mode
                    GameManager.Instance.playerIsDrinking = false; // Set false to drink
                    cameraController.Noise(2, 2, .25f); // Shaking the camera
                    break;
                case GameManager.CarrotState.Free:
                    // Reset on every press while Free, so the bunny only aims again once the
                    // player roots on a sun spot.
                    BunnyEnemie.Instance.playerGettingSun = false; // This condition is for bunny and his movement

                    // With InteractionState None the press only resets the bunny flag.
                    switch (GameManager.Instance.interactionState) // This condition is for ON button and the state of play that we turn on OnRoot
                    {
                        case GameManager.InteractionState.Water:
                            GameManager.Instance.carrotState = GameManager.CarrotState.Drinking; // Now we are in Drinking mode
                            GameManager.Instance.playerIsDrinking = true; // Set to drink
                            cameraController.Noise(2, 2, .25f); // Shaking the camera
                            break;
                        case GameManager.InteractionState.SunLight:
                            GameManager.Instance.carrotState = GameManager.CarrotState.OnRoot; // Now we are in OnRoot mode
                            cameraController.Noise(2, 2, .25f); // Shaking the camera
                            GameManager.Instance.isRotated = false; // rotation not works
                            models.transform.RotateAround(models.transform.position, models.transform.up, 180); // Here we rotate the model of the character
                            BunnyEnemie.Instance.playerGettingSun = true; // Set to true immediately for Bunny to Stomp
                            break;
                    }
                    break;

            }

        }
    }
}
