// Stand-in for Unity's renderers and materials: they keep their state and draw nothing.
using System;
using UnityEngine;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = { new Material("Default-Material") };
        [NonSerialized] Material[] owned;

        public Renderer() { owned = mats; }

        public bool enabled { get; set; } = true;

        // As in Unity, reading material(s) gives this renderer its own copies first, so a clone never changes its prefab's.
        public Material material
        {
            get { return materials.Length > 0 ? mats[0] : null; }
            set
            {
                Material[] m = materials.Length > 0 ? materials : new Material[1];
                m[0] = value;
                materials = m;
            }
        }

        public Material[] materials
        {
            get
            {
                // The copies keep their source's name; Unity appends " (Instance)" to the names of
                // materials it copies this way.
                if (owned != mats) owned = mats = Array.ConvertAll(mats, m => m == null ? null : new Material(m));
                return mats;
            }
            set { owned = mats = value ?? new Material[0]; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SkinnedMeshRenderer : Renderer { }

    public sealed class TrailRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Material : Object
    {
        /// <summary>
        /// The string only names the material; Unity has no constructor that takes a name.
        /// </summary>
        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
        }

        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }

        public Vector2 mainTextureOffset { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    // The scripts only import this namespace.
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
