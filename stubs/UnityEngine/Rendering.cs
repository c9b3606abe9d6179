// Stand-in for Unity's rendering and collision types: renderers, meshes, materials, textures
// (Texture2D.LoadImage reads a PNG's width and height), sprites and colliders. Nothing is drawn;
// a collider's box is what Physics.RaycastAll hits.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Renderer : Component
    {
        private Material materialField;
        private bool materialInstanced;
        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return materialField; }
            set { materialField = value; materialInstanced = false; }
        }

        public Material material
        {
            get
            {
                if (materialField != null && !materialInstanced)
                {
                    // Unity also renames the per-renderer copy with an " (Instance)" suffix, while
                    // this copy keeps the shared material's name.
                    materialField = new Material(materialField);
                    materialInstanced = true;
                }
                if (materialField == null)
                {
                    materialField = new Material();
                    materialInstanced = true;
                }
                return materialField;
            }
            set { materialField = value; materialInstanced = true; }
        }

        /// <summary>
        /// The box sits at the object's position and is sized by its lossyScale, not by the extent
        /// of any mesh or sprite as in Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Color32[] colors32 = new Color32[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Bounds bounds;

        public int vertexCount { get { return vertices.Length; } }

        public void MarkDynamic() { }

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            tangents = new Vector4[0];
            colors32 = new Color32[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            mainTexture = source.mainTexture;
            color = source.color;
        }
    }

    public class Texture : Object
    {
        internal int widthField;
        internal int heightField;

        public int width { get { return widthField; } }
        public int height { get { return heightField; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            widthField = width;
            heightField = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        // Reads the size from the PNG header; the pixels themselves are not kept.
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is accepted here, whereas Unity's LoadImage also decodes JPG.
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') return false;
            widthField = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            heightField = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class RenderTexture : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, Vector3.one)); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            // Rotation is ignored, so a turned box keeps the axis-aligned extent of its unrotated
            // size, whereas Unity's bounds enclose the rotated box.
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size)); }
        }
    }
}
