// Stand-in for Unity's UI (UnityEngine.UI): the button and image components that GameController
// holds. Not Unity's code; a press of a button is the host's call to what its onClick would call.
namespace UnityEngine.UI
{
    public class Button : Component
    {
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
