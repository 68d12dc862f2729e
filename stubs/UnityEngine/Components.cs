// Stand-ins for Unity's assets and built-in components. They hold what is set and play nothing.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes { get { return data; } }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
    }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }
    public class Mesh : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
    }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }
    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Play does nothing in this stub, unlike Unity, which starts the clip.
        /// </summary>
        public void Play() { }
        public void Pause() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Animation : Behaviour
    {
        public bool Play() { return true; }
    }

    /// <summary>An orthographic camera: a screen point maps to the world through orthographicSize.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 1;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Treats every camera as orthographic over the whole screen, unlike Unity, which also
        /// handles perspective cameras and viewport rects.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 local = new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
            return transform.position + transform.rotation * local;
        }
    }
}
