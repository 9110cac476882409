// Stand-in for the Unity engine: components that only hold state, and the camera's projection.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;

        /// <summary>Mass 1: the force times this step's time is added to the velocity.</summary>
        public void AddForce(Vector3 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 Size => Vector3.one;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size => size;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The clip last played.</summary>
        public string clip;

        public void Play(string stateName)
        {
            clip = stateName;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Camera : Behaviour
    {
        public bool allowMSAA = true;
        public float fieldOfView = 60;

        /// <summary>The camera whose object is tagged MainCamera.</summary>
        public static Camera main => Engine.MainCamera();

        float HalfHeight => (float)Math.Tan(fieldOfView * Math.PI / 360);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2 * position.x / Screen.width - 1) * HalfHeight * aspect, (2 * position.y / Screen.height - 1) * HalfHeight, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.rotation.inverse * (position - transform.position);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(
                (local.x / (local.z * HalfHeight * aspect) + 1) / 2 * Screen.width,
                (local.y / (local.z * HalfHeight) + 1) / 2 * Screen.height,
                local.z);
        }
    }
}
