// Stand-in for Unity's engine: cameras, GUI layers, sound and animation, keeping their state; nothing is drawn or heard.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private const float ScreenWidth = 640f, ScreenHeight = 480f;

        /** The camera's part of the screen. */
        public Rect rect = new Rect(0, 0, 1, 1);

        /** Vertical field of view in degrees. */
        public float fieldOfView = 60f;

        /** The ray from the camera through a pixel of the 640x480 screen (origin at bottom left). */
        public Ray ScreenPointToRay(Vector3 position)
        {
            float width = rect.width * ScreenWidth, height = rect.height * ScreenHeight;
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (2f * (position.x - rect.x * ScreenWidth) / width - 1f) * tan * width / height;
            float y = (2f * (position.y - rect.y * ScreenHeight) / height - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    /** Draws a camera's GUIText and GUITexture objects in Unity. */
    public sealed class GUILayer : Behaviour
    {
    }

    public sealed class GUIText : Behaviour
    {
        public Color color = Color.white;
    }

    public sealed class GUITexture : Behaviour
    {
        public Color color = Color.white;
    }

    /** A glow around its object. */
    public sealed class Halo : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public bool loop;

        /** Playback position in seconds. */
        public float time;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        /** Stops and goes back to the start. */
        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }
    }

    public sealed class Animator : Behaviour
    {
        /** The state last played; not Unity's member. */
        public string stateName { get; private set; }

        public void Play(string stateName) => this.stateName = stateName;
    }
}
