// Stand-in for Unity's UI (UnityEngine.UI), which can't be had here: the components the scripts hold.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
    }
}
