// Stand-in for the post-processing package's PostProcessVolume: holds its blend weight; no effect is drawn.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : MonoBehaviour
    {
        public float weight = 1f;
    }
}
