// Stand-in for Unity's renderers and materials: they keep their state and draw nothing.
using UnityEngine;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = { new Material("Default-Material") };

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }

        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }

        public Material[] materials
        {
            get { return mats; }
            set { mats = value ?? new Material[0]; }
        }

        public Material[] sharedMaterials
        {
            get { return mats; }
            set { materials = value; }
        }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }

        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }

        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        public float orthographicSize { get; set; } = 5;

        public Color backgroundColor { get; set; }
    }
}
