// Stand-in for Unity's UI package: a Slider is its value.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
