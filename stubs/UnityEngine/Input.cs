// Stand-in for the Unity engine's Input and Screen: a plain replacement with no touch screen. The
// host sets the mouse, the Escape key and the screen's size for each frame.
namespace UnityEngine
{
    public static class Input
    {
        // Origin bottom left, as in Unity.
        public static Vector2 mousePosition;
        // Set by the host: mouse button 0 and the Escape key held on this frame.
        public static bool mouseButton, escapeKey;
        internal static bool wasHeld, escapeWasHeld;

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseButton && !wasHeld;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseButton;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouseButton && wasHeld;
        }

        public static bool GetKey(KeyCode key)
        {
            return key == KeyCode.Escape && escapeKey;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && escapeKey && !escapeWasHeld;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public static class Screen
    {
        public static int width, height;

        // Portrait and LandscapeLeft turn the screen; AutoRotation leaves it as it is.
        public static ScreenOrientation orientation
        {
            set
            {
                if ((value == ScreenOrientation.Portrait && width > height)
                    || (value == ScreenOrientation.LandscapeLeft && height > width))
                {
                    int w = width;
                    width = height;
                    height = w;
                }
            }
        }
    }

    public enum ScreenOrientation
    {
        Portrait,
        LandscapeLeft,
        AutoRotation
    }
}
