// Stand-in for Unity's graphics and 2D physics types. There is no renderer: sprites and textures
// are named placeholders, the screen buffer stays blank, and Physics2D casts rays against the
// active BoxCollider2D boxes.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = Math.Max(width, 1);
            this.height = Math.Max(height, 1);
            pixels = new byte[this.width * this.height * 4];
            name = "Texture2D";
        }

        // The host's screen buffer is blank (no renderer): the read region becomes opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
                for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
                    pixels[(y * width + x) * 4 + 3] = 255;
        }

        /// <summary>
        /// Apply does nothing here, whereas Unity's Apply uploads the texture's changed pixels to
        /// the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                raw.Write(pixels, y * width * 4, width * 4);
            }
            var zipped = new MemoryStream();
            using (var z = new ZLibStream(zipped, CompressionLevel.Fastest, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", zipped.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            BigEndian(b, 0, data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            uint crc = 0xffffffff;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 8 + data.Length, (int)~crc);
            s.Write(b);
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The rect and pivot are ignored and the sprite keeps only the texture's name, whereas a
        /// Unity sprite records both its rect and its pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }

        internal static Sprite Placeholder(string name) { return new Sprite { name = name }; }
    }

    public class AudioClip : Object
    {
        internal static AudioClip Named(string name) { return new AudioClip { name = name }; }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        /// <summary>
        /// This returns the Camera on the first active GameObject, with no tag check and no check
        /// of the camera's enabled flag, whereas Unity returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        /// <summary>
        /// The box bounds use only the transform's position and the offset, ignoring the
        /// transform's scale and rotation, whereas Unity's BoxCollider2D is scaled and rotated with
        /// its transform.
        /// </summary>
        internal Vector2 Min { get { return (Vector2)transform.position + offset - size / 2f; } }
        internal Vector2 Max { get { return (Vector2)transform.position + offset + size / 2f; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static IEnumerable<BoxCollider2D> Colliders(int mask)
        {
            return EngineHost.components.OfType<BoxCollider2D>().Where(b => b.enabled && b.gameObject.activeInHierarchy && ((1 << b.gameObject.layer) & mask) != 0);
        }

        /// <summary>
        /// The default mask of -1 also hits colliders on the Ignore Raycast layer, which Unity's
        /// default of Physics2D.DefaultRaycastLayers leaves out.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        // Slab test of the ray against each box, nearest hit first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.magnitude > 0 ? direction / direction.magnitude : direction;
            foreach (BoxCollider2D box in Colliders(layerMask))
            {
                float near = 0f, far = distance;
                if (!Slab(origin.x, dir.x, box.Min.x, box.Max.x, ref near, ref far) || !Slab(origin.y, dir.y, box.Min.y, box.Max.y, ref near, ref far)) continue;
                hits.Add(new RaycastHit2D { collider = box, distance = near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        // The collider under a point; where boxes overlap, the one whose centre is nearest.
        internal static BoxCollider2D ColliderAt(Vector2 point)
        {
            return Colliders(-1).Where(b => point.x >= b.Min.x && point.x <= b.Max.x && point.y >= b.Min.y && point.y <= b.Max.y)
                .OrderBy(b => Vector2.Distance((b.Min + b.Max) / 2f, point)).FirstOrDefault();
        }
    }
}
