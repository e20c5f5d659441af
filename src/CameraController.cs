using UnityEngine;
using Cinemachine;

/// <summary>
/// Drives camera shake by switching the Perlin noise gains of one named virtual camera on and off.
/// </summary>
public class CameraController : MonoBehaviour
{
    CinemachineVirtualCamera vcam; // Camera
    CinemachineBasicMultiChannelPerlin noise; // Noise type of camera

    private void Start()
    {
        // Depends on a scene object named exactly "CM vcam1" that carries a Perlin noise
        // component; without either, Noise and NoiseOff throw.
        vcam = GameObject.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>(); // vCAM Call
        noise = vcam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>(); // Noise component of the vcam
        NoiseOff(); // Noise turned off

    }
    private void NoiseOff()
    {
        noise.m_AmplitudeGain = 0; // Power of shaking
        noise.m_FrequencyGain = 0; // Speed of shaking
    }
    public void Noise(float amplitudeGain, float frequencyGain, float shakeTime) // To shake the camera
    {
        noise.m_AmplitudeGain = amplitudeGain; // Use this to change shake power
        noise.m_FrequencyGain = frequencyGain; // Use this to change shake frequency
        // A new call does not cancel an earlier pending NoiseOff, so overlapping shakes can be cut
        // short by the first timer.
        Invoke("NoiseOff", shakeTime); // Use this to call noise off after shake time
    }

}
