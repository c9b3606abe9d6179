// Stand-in for 2D Toolkit: the sprite base class. It keeps the collection, sprite id, colour and
// scale; the subclass builds the mesh. SetPositions is virtual, and alpha and ForceCreateCollider
// exist, as in this game's copy of the toolkit.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public abstract class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] private tk2dSpriteCollectionData collection;
    protected tk2dSpriteCollectionData collectionInst;
    [SerializeField] protected Color _color = new Color(1, 1, 1, 1);
    [SerializeField] protected Vector3 _scale = new Vector3(1, 1, 1);
    [SerializeField] protected int _spriteId = 0;
    protected int renderLayer = 0;
    public Mesh meshColliderMesh;

    /// <summary>
    /// Read-only in this stub; in 2D Toolkit, Collection also has a setter that switches the
    /// sprite's collection.
    /// </summary>
    public tk2dSpriteCollectionData Collection
    {
        get { return collection; }
    }

    /// <summary>
    /// Read-only in this stub; 2D Toolkit's spriteId setter changes the shown sprite and rebuilds
    /// it, while here only SetSprite or AddComponent change the id.
    /// </summary>
    public int spriteId
    {
        get { return _spriteId; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set
        {
            if (value == _scale)
            {
                return;
            }
            _scale = value;
            if (HasSprite())
            {
                UpdateVertices();
                UpdateCollider();
            }
        }
    }

    public Color color
    {
        get { return _color; }
        set
        {
            _color = value;
            if (HasSprite())
            {
                UpdateColors();
            }
        }
    }

    public float alpha
    {
        get { return _color.a; }
        set
        {
            Color c = _color;
            c.a = value;
            color = c;
        }
    }

    public tk2dSpriteDefinition CurrentSprite
    {
        get
        {
            tk2dSpriteCollectionData coll = collectionInst != null ? collectionInst : collection;
            if (coll == null || !coll.IsValidSpriteId(_spriteId))
            {
                return null;
            }
            return coll.spriteDefinitions[_spriteId];
        }
    }

    protected void Awake()
    {
        collectionInst = collection;
    }

    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        if (newCollection == null)
        {
            return false;
        }
        collection = newCollection;
        collectionInst = newCollection;
        // An unknown name never fails here, because this collection appends a blank sprite for it;
        // in 2D Toolkit, SetSprite logs an error and returns false without changing the sprite.
        _spriteId = newCollection.GetSpriteIdByName(spriteName);
        Build();
        return true;
    }

    public bool SetSprite(string spriteName)
    {
        return SetSprite(collection, spriteName);
    }

    // Makes a BoxCollider on this object if it has none, and fits it to the sprite's bounds.
    public void ForceCreateCollider()
    {
        if (GetComponent<BoxCollider>() == null)
        {
            gameObject.AddComponent<BoxCollider>();
        }
        UpdateCollider();
    }

    public Bounds GetBounds()
    {
        tk2dSpriteDefinition def = CurrentSprite;
        if (def == null || def.positions == null || def.positions.Length == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        Vector3 min = Vector3.Scale(def.positions[0], _scale);
        Vector3 max = min;
        for (int i = 1; i < def.positions.Length; i++)
        {
            Vector3 p = Vector3.Scale(def.positions[i], _scale);
            min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
            max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    // Mesh bounds pushed back along z by the render layer, so layered sprites sort apart.
    public static Bounds AdjustedMeshBounds(Bounds bounds, int renderLayer)
    {
        Vector3 center = bounds.center;
        center.z -= renderLayer * 0.01f;
        return new Bounds(center, bounds.size);
    }

    public virtual void ForceBuild()
    {
        collectionInst = collection;
        if (HasSprite())
        {
            Build();
        }
    }

    // Grows the sprite by dMax - dMin (local units) by changing its scale, and moves it so its
    // lower corner moves by dMin.
    public virtual void ReshapeBounds(Vector3 dMin, Vector3 dMax)
    {
        Bounds b = GetBounds();
        Vector3 oldMin = b.min;
        Vector3 oldSize = b.size;
        Vector3 newSize = oldSize + dMax - dMin;
        Vector3 ratio = new Vector3(
            oldSize.x == 0 ? 1 : newSize.x / oldSize.x,
            oldSize.y == 0 ? 1 : newSize.y / oldSize.y,
            1);
        Vector3 offset = oldMin + dMin - Vector3.Scale(oldMin, ratio);
        offset.z = 0;
        transform.position = transform.TransformPoint(offset);
        scale = new Vector3(_scale.x * ratio.x, _scale.y * ratio.y, _scale.z);
    }

    public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId) where T : tk2dBaseSprite
    {
        T sprite = go.AddComponent<T>();
        sprite.collection = spriteCollection;
        sprite.collectionInst = spriteCollection;
        sprite._spriteId = spriteId;
        if (sprite.HasSprite())
        {
            sprite.Build();
        }
        return sprite;
    }

    public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName) where T : tk2dBaseSprite
    {
        // A null collection gives id 0 and an unknown name gets a blank sprite appended, so a
        // component is always added; in 2D Toolkit, an unknown name logs an error and returns
        // null.
        int id = spriteCollection != null ? spriteCollection.GetSpriteIdByName(spriteName) : 0;
        return AddComponent<T>(go, spriteCollection, id);
    }

    // A new GameObject with a sprite of type T showing the region of the texture. The region and
    // the anchor are in pixels (the anchor from the region's lower-left corner); the size says how
    // many pixels make one unit.
    public static GameObject CreateFromTexture<T>(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) where T : tk2dBaseSprite
    {
        float pixelsPerUnit = size != null && size.pixelsPerUnit > 0 ? size.pixelsPerUnit : 1;
        string spriteName = texture != null ? texture.name : "Sprite";
        var go = new GameObject(spriteName);
        var coll = go.AddComponent<tk2dSpriteCollectionData>();
        Material material = coll.SharedMaterial();
        material.mainTexture = texture;

        float texWidth = texture != null && texture.width > 0 ? texture.width : region.width;
        float texHeight = texture != null && texture.height > 0 ? texture.height : region.height;
        Vector2 uvMin = new Vector2(0, 0);
        Vector2 uvMax = new Vector2(1, 1);
        if (texWidth > 0 && texHeight > 0)
        {
            uvMin = new Vector2(region.x / texWidth, region.y / texHeight);
            uvMax = new Vector2((region.x + region.width) / texWidth, (region.y + region.height) / texHeight);
        }
        float left = -anchor.x / pixelsPerUnit;
        float bottom = -anchor.y / pixelsPerUnit;
        float right = (region.width - anchor.x) / pixelsPerUnit;
        float top = (region.height - anchor.y) / pixelsPerUnit;
        Vector2 texel = new Vector2(1 / pixelsPerUnit, 1 / pixelsPerUnit);
        int id = coll.AddDefinition(tk2dSpriteDefinition.Quad(spriteName, left, bottom, right, top, uvMin, uvMax, material, texel));

        AddComponent<T>(go, coll, id);
        return go;
    }

    public abstract void Build();
    protected abstract void UpdateGeometry();
    protected abstract void UpdateColors();
    protected abstract void UpdateVertices();
    protected abstract void UpdateMaterial();
    protected abstract int GetCurrentVertexCount();

    protected virtual void CreateCollider()
    {
        // This only refits a BoxCollider already on the object; 2D Toolkit's CreateCollider adds
        // the collider type that the sprite definition names.
        UpdateCollider();
    }

    protected int GetNumVertices()
    {
        tk2dSpriteDefinition def = CurrentSprite;
        return def == null || def.positions == null ? 0 : def.positions.Length;
    }

    protected void SetColors(Color32[] dest)
    {
        // The colour is used as it is; 2D Toolkit first multiplies it by alpha when the collection
        // uses premultiplied alpha.
        Color32 c = ToColor32(_color);
        int n = System.Math.Min(dest.Length, GetNumVertices());
        for (int i = 0; i < n; i++)
        {
            dest[i] = c;
        }
    }

    protected virtual void SetPositions(Vector3[] positions, Vector3[] normals, Vector4[] tangents)
    {
        tk2dSpriteDefinition def = CurrentSprite;
        int n = System.Math.Min(positions.Length, GetNumVertices());
        for (int i = 0; i < n; i++)
        {
            positions[i] = Vector3.Scale(def.positions[i], _scale);
        }
        if (def.normals != null && normals.Length == def.normals.Length)
        {
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = def.normals[i];
            }
        }
        if (def.tangents != null && tangents.Length == def.tangents.Length)
        {
            for (int i = 0; i < tangents.Length; i++)
            {
                tangents[i] = def.tangents[i];
            }
        }
    }

    // Fits an existing BoxCollider to the sprite's bounds in x and y; its depth is kept.
    private void UpdateCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null || CurrentSprite == null)
        {
            return;
        }
        Bounds b = GetBounds();
        Vector3 center = b.center;
        center.z = box.center.z;
        box.center = center;
        box.size = new Vector3(b.size.x, b.size.y, box.size.z);
    }

    private bool HasSprite()
    {
        return collectionInst != null && collectionInst.IsValidSpriteId(_spriteId);
    }

    private static Color32 ToColor32(Color c)
    {
        return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
    }

    private static byte ToByte(float v)
    {
        if (v <= 0)
        {
            return 0;
        }
        if (v >= 1)
        {
            return 255;
        }
        return (byte)(v * 255 + 0.5f);
    }
}
