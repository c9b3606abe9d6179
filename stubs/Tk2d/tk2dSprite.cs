// Stand-in for 2D Toolkit: the plain sprite. It draws its collection's sprite as its own mesh
// on the MeshFilter, scaled and coloured.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class tk2dSprite : tk2dBaseSprite
{
    private Mesh mesh;
    private Vector3[] meshVertices;
    private Vector3[] meshNormals;
    private Vector4[] meshTangents;
    private Color32[] meshColors;

    new void Awake()
    {
        base.Awake();
        mesh = null;
        meshVertices = null;
        meshColors = null;
        EnsureMesh();
        if (collectionInst != null && collectionInst.Count > 0)
        {
            if (_spriteId < 0 || _spriteId >= collectionInst.Count)
            {
                _spriteId = 0;
            }
            Build();
        }
    }

    void OnDestroy()
    {
        if (mesh)
        {
            Destroy(mesh);
        }
    }

    public override void Build()
    {
        tk2dSpriteDefinition sprite = CurrentSprite;
        if (sprite == null)
        {
            return;
        }
        EnsureMesh();
        int count = sprite.positions.Length;
        meshVertices = new Vector3[count];
        meshColors = new Color32[count];
        meshNormals = new Vector3[sprite.normals != null ? sprite.normals.Length : 0];
        meshTangents = new Vector4[sprite.tangents != null ? sprite.tangents.Length : 0];
        SetPositions(meshVertices, meshNormals, meshTangents);
        SetColors(meshColors);

        mesh.Clear();
        mesh.vertices = meshVertices;
        mesh.normals = meshNormals;
        mesh.tangents = meshTangents;
        mesh.colors32 = meshColors;
        mesh.uv = sprite.uvs;
        mesh.triangles = sprite.indices;
        mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);

        UpdateMaterial();
        CreateCollider();
    }

    public override void ForceBuild()
    {
        base.ForceBuild();
        if (mesh != null)
        {
            GetComponent<MeshFilter>().mesh = mesh;
        }
    }

    protected override void UpdateGeometry()
    {
        Build();
    }

    protected override void UpdateColors()
    {
        if (mesh == null || meshColors == null || meshColors.Length == 0)
        {
            return;
        }
        SetColors(meshColors);
        mesh.colors32 = meshColors;
    }

    protected override void UpdateVertices()
    {
        tk2dSpriteDefinition sprite = CurrentSprite;
        if (mesh == null || sprite == null || meshVertices == null || meshVertices.Length != sprite.positions.Length)
        {
            Build();
            return;
        }
        SetPositions(meshVertices, meshNormals, meshTangents);
        mesh.vertices = meshVertices;
        mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);
    }

    protected override void UpdateMaterial()
    {
        tk2dSpriteDefinition sprite = CurrentSprite;
        Renderer r = GetComponent<Renderer>();
        if (sprite == null || r == null)
        {
            return;
        }
        if (r.sharedMaterial != sprite.materialInst)
        {
            r.material = sprite.materialInst;
        }
    }

    protected override int GetCurrentVertexCount()
    {
        return meshVertices == null ? 0 : meshVertices.Length;
    }

    private void EnsureMesh()
    {
        if (mesh == null)
        {
            mesh = new Mesh();
            mesh.MarkDynamic();
            mesh.hideFlags = HideFlags.DontSave;
        }
        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter != null)
        {
            filter.mesh = mesh;
        }
    }
}
