// Stand-in for the engine (UnityEngine.UI and UnityEngine.Video): the raw image of a canvas, its
// RectTransform, and the video player, which keeps what it is given.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Behaviour
    {
        public Texture texture;

        /// <summary>
        /// A UI element stands on a RectTransform in place of its plain Transform.
        /// </summary>
        internal override void OnAdded()
        {
            Transform old = gameObject.transform;
            RectTransform rect = gameObject.AddComponent<RectTransform>();
            rect.SetParent(old.parent, false);
            old.SetParent(null, false);
            rect.localPosition = old.localPosition;
            gameObject.transform = rect;
            Object.Destroy(old);
        }
    }
}

namespace UnityEngine.Video
{
    public enum VideoRenderMode
    {
        CameraFarPlane
    }

    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public VideoRenderMode renderMode;
        public float targetCameraAlpha = 1f;
        public string url;
        public long frame;
        public bool isLooping;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
