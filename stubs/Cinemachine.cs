// Stand-in for the Cinemachine package: a virtual camera holding its pipeline components, and the Perlin noise gains.
using System.Collections.Generic;
using System.Linq;

namespace Cinemachine
{
    public class CinemachineComponentBase { }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public float m_AmplitudeGain = 1f;
        public float m_FrequencyGain = 1f;
    }

    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
        readonly List<CinemachineComponentBase> pipeline = new();

        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase, new()
        {
            var component = new T();
            pipeline.Add(component);
            return component;
        }

        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => pipeline.OfType<T>().FirstOrDefault();
    }
}
