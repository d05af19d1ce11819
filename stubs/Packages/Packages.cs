// Stand-ins for the packages src/ uses besides the engine: Unity's UI Image, TextMeshPro's text,
// Cinemachine's virtual camera and the sky controller's time of day. Written for this project;
// nothing is drawn here, each keeps its state so that it can be read back.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}

namespace Cinemachine
{
    /// <summary>
    /// The live virtual camera is the one with the highest priority.
    /// </summary>
    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
        public int Priority = 10;
    }
}

namespace UnityEngine.AzureSky
{
    /// <summary>
    /// The sky's clock: timeline is the hour of the day and wraps from 24 back to 0.
    /// </summary>
    public class AzureTimeController : MonoBehaviour
    {
        public float timeline = 6f;

        void Update()
        {
            if (timeline >= 24f) timeline -= 24f;
        }
    }
}
