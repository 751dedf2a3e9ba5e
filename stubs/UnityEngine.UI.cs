// Stand-in for Unity's UI module, which can't run here: only what the game's scripts use.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Slider : Component
    {
    }
}
