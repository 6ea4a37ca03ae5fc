// Stand-in for the Unity engine: 2D colliders, overlap queries and layers. There are no dynamics:
// the scripts move things themselves and ask what overlaps. Layers are read from the project's
// ProjectSettings/TagManager.asset.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The lower and upper corners of the collider's box in the world.</summary>
        internal abstract void WorldBox(out Vector2 min, out Vector2 max);

        /// <summary>Boxes that only touch at an edge do not overlap.</summary>
        internal bool Overlaps(Vector2 min, Vector2 max)
        {
            Vector2 ownMin, ownMax;
            WorldBox(out ownMin, out ownMax);
            return ownMin.x < max.x && min.x < ownMax.x && ownMin.y < max.y && min.y < ownMax.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 center;

        // Centre = world position + world scale times center; size = |world scale times size|.
        internal override void WorldBox(out Vector2 min, out Vector2 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector2 middle = transform.position + Vector3.Scale(scale, center);
            Vector2 half = new Vector2(Math.Abs(scale.x * size.x) / 2, Math.Abs(scale.y * size.y) / 2);
            min = new Vector2(middle.x - half.x, middle.y - half.y);
            max = new Vector2(middle.x + half.x, middle.y + half.y);
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject gameObject) { this.gameObject = gameObject; }

        public GameObject gameObject { get; private set; }
    }

    public static class Physics2D
    {
        /// <summary>The enabled colliders of scene objects on the mask's layers that overlap the rectangle with corners a and b.</summary>
        public static Collider2D[] OverlapAreaAll(Vector2 a, Vector2 b, int layerMask = -1)
        {
            Vector2 min = new Vector2(Math.Min(a.x, b.x), Math.Min(a.y, b.y));
            Vector2 max = new Vector2(Math.Max(a.x, b.x), Math.Max(a.y, b.y));
            return Host.LiveComponents().OfType<Collider2D>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(min, max))
                .ToArray();
        }
    }

    public struct LayerMask
    {
        static string[] layers;
        int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        static string[] Layers
        {
            get
            {
                if (layers == null)
                {
                    string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
                    layers = lines.SkipWhile(l => l.Trim() != "layers:").Skip(1)
                        .TakeWhile(l => l.TrimStart().StartsWith("-"))
                        .Select(l => l.Trim().TrimStart('-').Trim()).ToArray();
                }
                return layers;
            }
        }

        /// <summary>-1 for a name that is not a layer.</summary>
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Layers, layerName);
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < Layers.Length ? Layers[layer] : string.Empty; }
    }
}
