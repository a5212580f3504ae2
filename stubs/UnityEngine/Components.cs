// Stand-in for the Unity engine: components that only hold state here (renderers, sprites, particles, audio
// listener, 3D colliders) and the orthographic Camera. Nothing is drawn.
// Host-facing: `new Sprite { name = "..." }` makes a placeholder sprite (Unity makes them with Sprite.Create).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public sealed class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }

    public sealed class ParticleSystemRenderer : Renderer { }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float emissionRate = 10f;
        public ParticleSystemSimulationSpace simulationSpace;
        public float startSize = 1f;
        public float startLifetime = 5f;

        public void Play() { }
        public void Stop() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public sealed class AudioListener : Behaviour { }

    /// <summary>Orthographic camera: the view is orthographicSize world units high around its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (var c in Engine.components)
                {
                    var cam = c as Camera;
                    if (cam != null && !cam.destroyed && cam.isEnabled && cam.owner.activeInHierarchy && cam.owner.tag == "MainCamera") return cam;
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
                ((p.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, p.z - c.z);
        }
    }
}
