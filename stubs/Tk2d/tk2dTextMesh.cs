// Stand-in for 2D Toolkit: a text mesh. Commit draws one blank box the size the text is
// estimated to take (20 units a character wide, 30 a line high); inline colour codes
// (^c and four hex digits) take no room.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class tk2dTextMesh : MonoBehaviour
{
    private const float CharWidth = 20;
    private const float LineHeight = 30;

    [SerializeField] private string _text = "";
    [SerializeField] private Color _color = new Color(1, 1, 1, 1);
    private bool dirty = true;
    private Mesh mesh;

    public string text
    {
        get { return _text; }
        set
        {
            _text = value ?? "";
            dirty = true;
        }
    }

    public Color color
    {
        get { return _color; }
        set
        {
            _color = value;
            dirty = true;
        }
    }

    /// <summary>
    /// Counts only characters, newlines and colour codes, ignoring font, scale and anchor, unlike
    /// the toolkit, which measures the text with its font's glyphs.
    /// </summary>
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        int widest = 0;
        int lines = 1;
        int current = 0;
        string s = str ?? "";
        for (int i = 0; i < s.Length; i++)
        {
            if (IsColourCode(s, i))
            {
                i += 5;
                continue;
            }
            if (s[i] == '\n')
            {
                widest = System.Math.Max(widest, current);
                current = 0;
                lines++;
                continue;
            }
            current++;
        }
        widest = System.Math.Max(widest, current);
        var size = new Vector3(widest * CharWidth, lines * LineHeight, 0);
        // The box starts at the local origin and extends right and down; for example "ab\nc" gives
        // widest 2 and 2 lines, so a 40 by 60 box centred at (20, -30).
        return new Bounds(new Vector3(size.x * 0.5f, -size.y * 0.5f, 0), size);
    }

    // Applies the text and colour to the mesh now.
    public void Commit()
    {
        dirty = false;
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
        Bounds b = GetEstimatedMeshBoundsForString(_text);
        Vector3 min = b.min;
        Vector3 max = b.max;
        byte r = ToByte(_color.r), g = ToByte(_color.g), bl = ToByte(_color.b), a = ToByte(_color.a);
        mesh.Clear();
        mesh.vertices = new Vector3[]
        {
            new Vector3(min.x, min.y, 0),
            new Vector3(max.x, min.y, 0),
            new Vector3(min.x, max.y, 0),
            new Vector3(max.x, max.y, 0)
        };
        mesh.colors32 = new Color32[] { new Color32(r, g, bl, a), new Color32(r, g, bl, a), new Color32(r, g, bl, a), new Color32(r, g, bl, a) };
        mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        mesh.triangles = new int[] { 0, 3, 1, 2, 3, 0 };
        mesh.bounds = b;
    }

    void Awake()
    {
        mesh = null;
        dirty = true;
    }

    // Uncommitted changes show at the end of the frame, as the toolkit's text does.
    void LateUpdate()
    {
        if (dirty)
        {
            Commit();
        }
    }

    private static bool IsColourCode(string s, int i)
    {
        if (i + 6 > s.Length)
        {
            return false;
        }
        if (s[i] != '^' || s[i + 1] != 'c')
        {
            return false;
        }
        for (int k = i + 2; k < i + 6; k++)
        {
            if (!System.Uri.IsHexDigit(s[k]))
            {
                return false;
            }
        }
        return true;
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
