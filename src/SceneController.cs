using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

/// <summary>
/// Screen that loads nextScene on any input and quits on Escape.
/// </summary>
public class SceneController : MonoBehaviour// This script regulate main menu
{
    [SerializeField] private string nextScene; // To change scene depending which one I want.

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       


        // Escape is checked first so it quits rather than counting as any key.
        if (Input.GetKeyDown(KeyCode.Escape)) // To quit the game
        {

            Application.Quit();
            return;
        }

        // The screen stops updating once the load starts, so holding input starts only one scene load.
        if (Input.anyKey || (Gamepad.current != null && Gamepad.current.IsPressed())) // If any key is pressed or you have a gamepad, goes to next scene
        {
                SceneManager.LoadSceneAsync(nextScene, LoadSceneMode.Single);
                enabled = false;
        }
        
    }


}
