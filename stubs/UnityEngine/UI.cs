// The Unity engine's stand-in (see ../shared/unity-standin.md): the UI components that the scripts
// call. UnityEngine.UIElements is imported by scripts that use nothing from it.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.UIElements
{
    internal static class Imported
    {
    }
}
