// Stand-in for 2D Toolkit: one sprite of a collection, as the game reads it (a quad with its
// corners, uvs, triangles, material and untrimmed bounds). Art is a blank placeholder.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
    public Vector3[] positions;
    public Vector3[] normals;
    public Vector4[] tangents;
    public Vector2[] uvs;
    public int[] indices;
    public Material materialInst;
    public Vector3[] untrimmedBoundsData;
    public Vector2 texelSize;

    // A quad from (left, bottom) to (right, top) in local units, uvs from uvMin to uvMax.
    // Corner order: 0 bottom-left, 1 bottom-right, 2 top-left, 3 top-right.
    internal static tk2dSpriteDefinition Quad(string name, float left, float bottom, float right, float top,
        Vector2 uvMin, Vector2 uvMax, Material material, Vector2 texelSize)
    {
        var def = new tk2dSpriteDefinition();
        def.name = name;
        def.positions = new Vector3[]
        {
            new Vector3(left, bottom, 0),
            new Vector3(right, bottom, 0),
            new Vector3(left, top, 0),
            new Vector3(right, top, 0)
        };
        def.normals = new Vector3[0];
        def.tangents = new Vector4[0];
        def.uvs = new Vector2[]
        {
            new Vector2(uvMin.x, uvMin.y),
            new Vector2(uvMax.x, uvMin.y),
            new Vector2(uvMin.x, uvMax.y),
            new Vector2(uvMax.x, uvMax.y)
        };
        def.indices = new int[] { 0, 3, 1, 2, 3, 0 };
        def.materialInst = material;
        def.untrimmedBoundsData = new Vector3[]
        {
            new Vector3((left + right) * 0.5f, (bottom + top) * 0.5f, 0),
            new Vector3(right - left, top - bottom, 0)
        };
        def.texelSize = texelSize;
        return def;
    }

    // The blank placeholder: a 100x100 quad around the origin.
    internal static tk2dSpriteDefinition Blank(string name, Material material)
    {
        return Quad(name, -50, -50, 50, 50, new Vector2(0, 0), new Vector2(1, 1), material, new Vector2(1, 1));
    }
}
