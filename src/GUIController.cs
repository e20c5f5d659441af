using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pushes water and size into the two sliders every frame; the slider ranges have to match 0 to 120
/// and 0 to 480 for the bars to fill right.
/// </summary>
public class GUIController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Looked up by name every frame, so renaming either object breaks the HUD.
        var _waterBar = GameObject.Find("WaterBar").GetComponent<Slider>(); // THe Water bar has the slider called this way
        var _carrotBar = GameObject.Find("CarrotBar").GetComponent<Slider>(); // THe carrot bar has the slider called this way
        _waterBar.value = GameManager.Instance.CarrotWater; // Get water to know how to change the water bar
        _carrotBar.value = GameManager.Instance.CarrotSize; // Get size to know how to change the carrot bar
        
        
    }
}
