// Stands in for the Unity engine: renderers, materials, meshes, text, lights, cameras, colliders,
// rigidbodies, animations and audio, each doing the plain work the scripts rest on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        public bool HasColor(string propertyName)
        {
            return colors.ContainsKey(propertyName);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;

        // Each renderer has its own material, as Unity's `renderer.material` gives.
        public Material material
        {
            // The first read makes a blank material named after the renderer, whereas Unity's
            // material getter returns a copy of the renderer's shared material.
            get { return mat ?? (mat = new Material(name)); }
            set { mat = value; }
        }

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            Renderer r = (Renderer)original;
            enabled = r.enabled;
            mat = r.mat == null ? null : new Material(r.mat);
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            mesh = ((MeshFilter)original).mesh;
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            text = ((TextMesh)original).text;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }
    }

    public enum LightType
    {
        Spot,
        Directional,
        Point
    }

    public class Light : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
        public float range = 10f;
        public LightType type = LightType.Point;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            Light l = (Light)original;
            color = l.color;
            range = l.range;
            type = l.type;
        }
    }

    public class Collider : Component
    {
    }

    // A box in the object's local space; Physics.Raycast hits it.
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            BoxCollider b = (BoxCollider)original;
            center = b.center;
            size = b.size;
        }

        // Distance along the ray to the box, or -1 when the ray misses it.
        internal float Intersect(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float near = 0f, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2f, size.y / 2f, size.z / 2f };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i];
                float t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                {
                    return -1f;
                }
            }
            // t counts in units of the local direction, which is the world direction's length 1.
            return near;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Only box colliders are tested and there is no layer mask. A ray that starts inside a box
        /// hits it at distance 0, whereas Unity's raycast does not report colliders that contain
        /// the ray's origin.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float best = distance;
            bool hit = false;
            foreach (BoxCollider box in Host.Live<BoxCollider>())
            {
                float t = box.Intersect(ray);
                if (t >= 0f && t <= best)
                {
                    best = t;
                    hit = true;
                    hitInfo.point = ray.GetPoint(t);
                    hitInfo.transform = box.transform;
                }
            }
            return hit;
        }
    }

    // A body of mass 1 under gravity.
    public class Rigidbody : Component
    {
        Vector3 velocity, angularVelocity, force, torque;

        public void AddForce(Vector3 f)
        {
            force += f;
        }

        public void AddRelativeTorque(Vector3 t)
        {
            torque += transform.rotation * t;
        }

        // One fixed step: forces act over the step, gravity pulls, velocity moves and turns it.
        internal void Step(float dt)
        {
            // Unlike Unity's Rigidbody, the mass is fixed, there is no drag, torque turns the body
            // without any inertia tensor, and bodies pass through colliders instead of colliding
            // with them.
            velocity += (force + new Vector3(0f, -9.81f, 0f)) * dt;
            angularVelocity += torque * dt;
            force = torque = Vector3.zero;
            transform.position += velocity * dt;
            float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f)
            {
                transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
            }
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;

        public AnimationClip(string name, float length, WrapMode wrapMode)
        {
            this.name = name;
            this.length = length;
            this.wrapMode = wrapMode;
        }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        internal bool playing;

        public float length { get { return clip.length; } }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { clip = clip };
        }

        public AnimationState this[string name]
        {
            get { return states[name]; }
        }

        public bool isPlaying { get { return Playing != null; } }

        public string Playing
        {
            get
            {
                foreach (KeyValuePair<string, AnimationState> s in states)
                {
                    if (s.Value.playing)
                    {
                        return s.Key;
                    }
                }
                return null;
            }
        }

        // Plays the default clip.
        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        // Stops the others; a clip already playing goes on from where it is.
        public bool Play(string animation)
        {
            AnimationState state;
            if (!states.TryGetValue(animation, out state))
            {
                return false;
            }
            foreach (AnimationState s in states.Values)
            {
                if (s != state)
                {
                    s.playing = false;
                    s.time = 0f;
                }
            }
            state.playing = true;
            return true;
        }

        // Stops every clip and rewinds it.
        public void Stop()
        {
            foreach (AnimationState s in states.Values)
            {
                s.playing = false;
                s.time = 0f;
            }
        }

        // Advances the playing clips; one that is not looped stops at its end.
        internal void Step(float dt)
        {
            foreach (AnimationState s in states.Values)
            {
                if (!s.playing)
                {
                    continue;
                }
                s.time += dt * s.speed;
                WrapMode mode = s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
                if (s.time >= s.length)
                {
                    // PingPong wraps back to the start just like Loop, where Unity would play the
                    // clip backwards.
                    if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
                    {
                        s.time = s.length > 0f ? Mathf.Repeat(s.time, s.length) : 0f;
                    }
                    else if (mode != WrapMode.ClampForever)
                    {
                        s.playing = false;
                        s.time = 0f;
                    }
                }
            }
        }

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            Animation a = (Animation)original;
            clip = a.clip;
            wrapMode = a.wrapMode;
            foreach (KeyValuePair<string, AnimationState> s in a.states)
            {
                AddClip(s.Value.clip, s.Key);
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }

        internal bool Audible { get { return !mute && volume > 0f; } }

        public void Play()
        {
            time = 0f;
            isPlaying = clip != null;
            if (isPlaying)
            {
                Host.music.Add(clip.name);
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            // A muted or zero-volume source records nothing here, while Play records its clip
            // regardless. Unity would play both, only inaudibly.
            if (clip != null && Audible)
            {
                Host.sounds.Add(clip.name);
            }
        }

        // Sound runs on the wall clock of the game, not on its scaled time.
        internal void Step(float dt)
        {
            if (!isPlaying)
            {
                return;
            }
            time += dt;
            if (time >= clip.length)
            {
                if (loop)
                {
                    time = Mathf.Repeat(time, clip.length);
                }
                else
                {
                    isPlaying = false;
                    time = 0f;
                }
            }
        }

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            AudioSource a = (AudioSource)original;
            clip = a.clip;
            volume = a.volume;
            mute = a.mute;
            loop = a.loop;
        }
    }

    public class Camera : Behaviour
    {
        public float fov = 60f;
        public float near = 0.3f;

        // The first live camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                // Disabled cameras are found too, unlike Unity, which returns only an enabled
                // camera tagged MainCamera.
                foreach (Camera c in Host.Live<Camera>())
                {
                    if (c.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        float TanHalf { get { return (float)Math.Tan(fov * 0.5f * Mathf.Deg2Rad); } }

        float Aspect { get { return (float)Screen.width / Screen.height; } }

        // Screen pixels from the lower left corner; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float z = Vector3.Dot(d, t.forward);
            float x = Vector3.Dot(d, t.right) / (z * TanHalf * Aspect);
            float y = Vector3.Dot(d, t.up) / (z * TanHalf);
            return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, z);
        }

        // The ray starts on the near plane, as in Unity.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Transform t = transform;
            float x = 2f * position.x / Screen.width - 1f;
            float y = 2f * position.y / Screen.height - 1f;
            Vector3 d = t.forward + t.right * (x * TanHalf * Aspect) + t.up * (y * TanHalf);
            return new Ray(t.position + d * near, d);
        }

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            Camera c = (Camera)original;
            fov = c.fov;
            near = c.near;
        }
    }

    [Serializable]
    public class GUIStyle
    {
        public int fontSize;
    }
}
