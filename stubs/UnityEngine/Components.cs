// Stand-in for the Unity engine: the built-in components and assets the scripts use, kept plain.
// Every collider is a sphere around its object's position.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name;
        public float speed = 1.0f;
        public float time;
        public int layer;
        public float length;
        public float weight;
    }

    public class Animation : Component, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        public void AddClip(string name, float length)
        {
            states.Add(new AnimationState { name = name, length = length });
        }

        public void Play(string animation)
        {
            CrossFade(animation);
        }

        public void CrossFade(string animation)
        {
            // The weight is set to 1 at once and the other clips keep theirs; Unity's CrossFade
            // fades this clip in over time and the others out.
            this[animation].weight = 1.0f;
            Engine.log.Add(this.name + " plays " + animation);
        }

        public void Blend(string animation, float targetWeight, float fadeLength = 0.3f)
        {
            // The weight changes at once and fadeLength is ignored, unlike Unity, which blends to
            // the target weight over fadeLength seconds.
            this[animation].weight = targetWeight;
        }

        public IEnumerator GetEnumerator()
        {
            return states.GetEnumerator();
        }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    /// <summary>
    /// Moves on x and z only: no gravity and no collisions.
    /// </summary>
    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }

        public void SimpleMove(Vector3 speed)
        {
            velocity = new Vector3(speed.x, 0, speed.z);
            transform.position = transform.position + velocity * Time.deltaTime;
        }
    }

    /// <summary>
    /// A body of mass 1 that the frame loop moves by its velocity.
    /// </summary>
    public class Rigidbody : Component
    {
        internal Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * Time.deltaTime;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider the ray meets within the distance, passing over any it starts inside.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            direction.Normalize();
            foreach (var collider in Engine.Components<Collider>())
            {
                Vector3 offset = origin - collider.transform.position;
                float c = Vector3.SqrMagnitude(offset) - collider.radius * collider.radius;
                float b = Vector3.Dot(offset, direction);
                if (c <= 0 || b * b - c < 0) continue;
                float along = -b - (float)System.Math.Sqrt(b * b - c);
                if (along >= 0 && along <= distance)
                {
                    distance = along;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Component
    {
        public static Camera mainCamera
        {
            get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class ParticleSystem : Component
    {
        public void Emit(int count)
        {
            // Only a log line is written and no particles exist, whereas Unity emits count
            // particles.
            Engine.log.Add(this.name + " emits " + count + " particles");
        }
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Engine.log.Add(this.name + " plays a sound");
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class GUITexture : Behaviour
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }

    public class GUISkin : Object
    {
    }
}
