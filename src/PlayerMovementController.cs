using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.InputSystem;
using Cinemachine;

/// <summary>
/// Moves the player relative to the camera's yaw, but only in Free state, and turns the player from
/// look input.
/// </summary>
public class PlayerMovementController : MonoBehaviour
{
    [SerializeField] private float speed = 2f;
    [SerializeField] private float rotationSpeed = 60f;
    [SerializeField] private float deadZone = 10f;

    [SerializeField] private float weight = 60;
    [SerializeField] private GameObject PlayerInput;
    private PlayerInput playerInput;

    private CharacterController controller;

    void Start()
    {
        controller = GetComponent<CharacterController>(); // Call character controller

        playerInput = PlayerInput.GetComponent<PlayerInput>(); // If we want to add another player input easly

        Cursor.visible = false; //By default we are Playing in PC, not WebGL
    }

    void Update()
    {
        CheckMovement(); // Separate movement of character from rotation of camera
        CheckRotation();
        CheckExit(); // To turn the game off

        
    }

    private void CheckMovement()
    {
        Vector2 movement = playerInput.actions[ActionsConstants.ACTION_PLAYER_MOVE].ReadValue<Vector2>(); // Get Vector 2 direction of joystick or Left stick
        // Input under 0.2 counts as zero, so stick drift does not start the walk animation.
        var length = movement.magnitude > 0.2f ? movement.magnitude : 0.0f; // Keyboard magnitude

        // Same active model lookup as in GameManager; it throws if no stem or leaf model is
        // active.
        GameObject stem = GameObject.Find("Model") ? GameObject.Find("Model") : GameObject.Find("Modelbig"); // Find the active stem model
        GameObject leaf = GameObject.Find("leaf") ? GameObject.Find("leaf") : GameObject.Find("leafbig");
        stem.GetComponent<Animator>().SetFloat("movement_magnitude", length); // On the root we have the animation running
        leaf.GetComponent<Animator>().SetFloat("movement_magnitude", length); // Change to moving or static

        if (length > 0.2)
        {
            switch (GameManager.Instance.carrotState)
            {
                case GameManager.CarrotState.Free:

                    float rotationCamera = Camera.main.transform.eulerAngles.y; // Camera rotation

                    Vector3 v = new Vector3(movement.x, 0f, movement.y); // Create a vector with movement values

                    //gravity
                    if (!controller.isGrounded) // If it's not touching the ground. It never happend in the game but I put it on the code to improve.
                    {
                        // Gravity only affects this frame's move and only while there is input, so
                        // the player will not fall while standing still.
                        v.y += Physics.gravity.y * Time.deltaTime * weight;
                    }

                    // Turns stick input by the camera yaw so forward always means away from the
                    // camera.
                    Vector3 rotatedDirection = Quaternion.Euler(0f, rotationCamera, 0f) * v; // Quartenio with values
                    controller.Move(rotatedDirection * speed * Time.deltaTime); // Move the character controller with speed and weight for gravity

                    break;
            }
        }

    }

private void CheckRotation()
{
    float _yAxis;
    float _yAxisLook = playerInput.actions[ActionsConstants.ACTION_PLAYER_LOOK].ReadValue<Vector2>().x; // This is for horizontal
    float _yAxisLookMouse = playerInput.actions[ActionsConstants.ACTION_PLAYER_LOOK_MOUSE].ReadValue<Vector2>().x; // This is for mouse

    // Mouse input wins when it is over 0.5; stick input is scaled by five to feel like mouse
    // movement.
    _yAxis = Mathf.Abs(_yAxisLookMouse) > 0.5f ? _yAxisLookMouse : _yAxisLook * 5; // Separate movement of mouse with the movement in mouse

    if (Mathf.Abs(_yAxis) > 0.1f)
    {
        // -Vector3.down equals Vector3.up, so the player turns around its own vertical axis.
        transform.Rotate(-Vector3.down * Time.deltaTime * rotationSpeed * _yAxis); // Here we create the movement for the camera with the axis
    }
}
    private void CheckExit() // WE want to exit with escape
    {
        // Only the first frame of a press loads the menu, however long the key is held.
        if (playerInput.actions[ActionsConstants.ACTION_PLAYER_EXIT].triggered) // Create escpae with pressing
        {
            SceneManager.LoadSceneAsync("MainMenu", LoadSceneMode.Single); // Go to MAIN MENU
        }
    }
}
