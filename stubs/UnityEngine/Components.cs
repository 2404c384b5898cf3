// Stand-in for part of Unity: the engine's components, holding their values in memory. No physics
// detection, rendering or sound output.
namespace UnityEngine
{
    /// <summary>
    /// Mass 1. The host moves the body by its velocity on each fixed step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * Host.FixedStep, velocity.y + force.y * Host.FixedStep);
        }
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class ParticleSystem : Component
    {
        public Color startColor = new Color(1, 1, 1);
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioSource : Component
    {
        private float pan;
        public float volume = 1;

        /// <summary>
        /// Held within -1 (left) and 1 (right).
        /// </summary>
        public float panStereo
        {
            get => pan;
            set => pan = value < -1 ? -1 : value > 1 ? 1 : value;
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Canvas : Component
    {
    }
}
