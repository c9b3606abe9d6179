/*
 * A 2D Toolkit sprite that draws only part of its quad, cut along fillDirection in proportion to
 * fillValue, with isFillInverted choosing which edge stays fixed. It owns a dynamic Mesh: Build
 * sizes the vertex, colour, normal and tangent arrays to the current sprite definition and fills
 * the mesh, while the UpdateGeometry, UpdateVertices and UpdateColors overrides refresh it in
 * part. SetPositions shortens the quad by pulling two vertices toward their partners, and a UV
 * pass after each vertex upload pulls the matching UVs by the same factor, so the texture is
 * cropped rather than squashed. Sprites without exactly four vertices are drawn whole.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    ///	Sprite implementation that is drawn filled up to fillValue along fillDirection.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    [AddComponentMenu("2D Toolkit/Sprite/tk2dFilledSprite")]
    public class tk2dFilledSprite : tk2dBaseSprite
    {
        /// <summary>
        /// Created per instance in Awake or Build and destroyed in OnDestroy; the arrays below are
        /// reused across updates and resized when the definition's counts change.
        /// </summary>
        private Mesh mesh;
        private Vector3[] meshVertices;
        private Vector3[] meshNormals;
        private Vector4[] meshTangents;
        private Color32[] meshColors;

        public enum FillDirection
        {
            Horizontal,
            Vertical
        }

        /// <summary>
        /// fillValue 1 draws the whole sprite and 0 collapses it onto the fixed edge; the cut is
        /// linear, so 0.25 keeps a quarter of the width or height.
        /// </summary>
        public FillDirection fillDirection = FillDirection.Horizontal;
        public bool isFillInverted = false;
        public float fillValue = 1f;

        void Awake()
        {
            base.Awake();

            mesh = new Mesh();
            // MarkDynamic marks the buffers as changing often; DontSave keeps the generated mesh
            // out of saved scenes and assets.
            mesh.MarkDynamic();
            mesh.hideFlags = HideFlags.DontSave;
            GetComponent<MeshFilter>().mesh = mesh;

            // Don't need to set anything else up, Build should do everything from scratch
            if (Collection)
            {
                // An out-of-range sprite id falls back to 0 so Build can index spriteDefinitions.
                if (_spriteId < 0 || _spriteId >= Collection.Count)
                {
                    _spriteId = 0;
                }

                // reset sprite dimensions
                Build();
            }
        }

        protected void OnDestroy()
        {
            // Meshes made at runtime are not freed with the component, so both are destroyed here.
            if (mesh)
            {
                Destroy(mesh);
            }
            if (meshColliderMesh)
            {
                Destroy(meshColliderMesh);
            }
        }

        // Build mesh
        public override void Build()
        {
            var sprite = collectionInst.spriteDefinitions[spriteId];
            // Arrays are sized from the sprite definition; normals and tangents stay empty arrays
            // unless the definition supplies them.
            meshVertices = new Vector3[sprite.positions.Length];
            meshColors = new Color32[sprite.positions.Length];
            meshNormals = new Vector3[0];
            meshTangents = new Vector4[0];
            if (sprite.normals != null && sprite.normals.Length > 0) { meshNormals = new Vector3[sprite.normals.Length]; }
            if (sprite.tangents != null && sprite.tangents.Length > 0) { meshTangents = new Vector4[sprite.tangents.Length]; }
            SetPositions(meshVertices, meshNormals, meshTangents);
            SetColors(meshColors);

            if (mesh == null)
            {
                mesh = new Mesh();
                mesh.MarkDynamic();
                mesh.hideFlags = HideFlags.DontSave;
                GetComponent<MeshFilter>().mesh = mesh;
            }
            // Clearing first keeps triangles of the previous sprite from pointing past the new
            // vertex count; triangles are assigned only after vertices and UVs.
            mesh.Clear();
            mesh.vertices = meshVertices;
            mesh.normals = meshNormals;
            mesh.tangents = meshTangents;
            mesh.colors32 = meshColors;
            mesh.uv = sprite.uvs;
            FixUVs();
            mesh.triangles = sprite.indices;
            // Bounds are set explicitly through AdjustedMeshBounds with renderLayer instead of
            // being recalculated from the vertices.
            mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);

            UpdateMaterial();
            CreateCollider();
        }

        public static new tk2dFilledSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId)
        { return tk2dBaseSprite.AddComponent<tk2dFilledSprite>(go, spriteCollection, spriteId); }

        public static new tk2dFilledSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName)
        { return tk2dBaseSprite.AddComponent<tk2dFilledSprite>(go, spriteCollection, spriteName); }

        public static new GameObject CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
        { return tk2dBaseSprite.CreateFromTexture<tk2dFilledSprite>(texture, size, region, anchor); }

        protected override void UpdateGeometry() { UpdateGeometryImpl(); }
        protected override void UpdateColors() { UpdateColorsImpl(); }
        protected override void UpdateVertices() { UpdateVerticesImpl(); }

        protected void UpdateColorsImpl()
        {
            // Does nothing until Build has created the mesh and allocated the arrays.
            if (mesh == null || meshColors == null || meshColors.Length == 0)
            {
                return;
            }
            SetColors(meshColors);
            mesh.colors32 = meshColors;
        }

        protected void UpdateVerticesImpl()
        {
            var sprite = collectionInst.spriteDefinitions[spriteId];
            if (mesh == null || meshVertices == null || meshVertices.Length == 0)
            {
                return;
            }

            // verify size of normals, tangents (may have been optimized away)
            if (sprite.normals.Length != meshNormals.Length)
            {
                meshNormals = (sprite.normals != null && sprite.normals.Length > 0)?new Vector3[sprite.normals.Length]:new Vector3[0];
            }
            if (sprite.tangents.Length != meshTangents.Length)
            {
                meshTangents = (sprite.tangents != null && sprite.tangents.Length > 0)?new Vector4[sprite.tangents.Length]:new Vector4[0];
            }

            SetPositions(meshVertices, meshNormals, meshTangents);
            mesh.vertices = meshVertices;
            mesh.normals = meshNormals;
            mesh.tangents = meshTangents;

            mesh.uv = sprite.uvs;
            FixUVs();

            mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);
        }

        protected void UpdateGeometryImpl()
        {
            if (mesh == null)
            {
                return;
            }

            var sprite = collectionInst.spriteDefinitions[spriteId];

            // this can happen for prefabs
            if (meshVertices == null || meshVertices.Length != sprite.positions.Length)
            {
                meshVertices = new Vector3[sprite.positions.Length];
                meshColors = new Color32[sprite.positions.Length];
            }

            // Normals and tangents are reallocated when their counts differ from the definition
            // and emptied when it has none.
            if (meshNormals == null || (sprite.normals != null && meshNormals.Length != sprite.normals.Length))
            {
                meshNormals = new Vector3[sprite.normals.Length];
            }
            else if (sprite.normals == null)
            {
                meshNormals = new Vector3[0];
            }

            if (meshTangents == null || (sprite.tangents != null && meshTangents.Length != sprite.tangents.Length))
            {
                meshTangents = new Vector4[sprite.tangents.Length];
            }
            else if (sprite.tangents == null)
            {
                meshTangents = new Vector4[0];
            }

            SetPositions(meshVertices, meshNormals, meshTangents);
            SetColors(meshColors);

            mesh.Clear();
            mesh.vertices = meshVertices;
            mesh.normals = meshNormals;
            mesh.tangents = meshTangents;
            mesh.colors32 = meshColors;
            mesh.uv = sprite.uvs;
            FixUVs();
            mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);

            mesh.triangles = sprite.indices;
        }

        protected override void UpdateMaterial()
        {
            Renderer r = GetComponent<Renderer>();
            // Assigns the definition's material only when it differs from the shared one, avoiding
            // a reassignment on every update.
            if (r.sharedMaterial != collectionInst.spriteDefinitions[spriteId].materialInst)
            {
                r.material = collectionInst.spriteDefinitions[spriteId].materialInst;
            }
        }

        protected override int GetCurrentVertexCount()
        {
            // Reports 0 before the first Build.
            if (meshVertices == null)
            {
                return 0;
            }
            else
            {
                return meshVertices.Length;
            }
        }

        public override void ForceBuild()
        {
            base.ForceBuild();
            // Reattaches this component's mesh to the MeshFilter after the base rebuild.
            GetComponent<MeshFilter>().mesh = mesh;
        }

        /// <summary>
        /// Resizes the sprite by changing scale, with dMin and dMax as local offsets of the
        /// untrimmed bounds' min and max corners. Traced on x with untrimmed width 100, centre 0,
        /// scale 1, dMin 0 and dMax 50: oldMin is -50, the new width 150 gives scale 1.5 and ratio
        /// 1.5, newMin is -75 and offset is 25, so the left edge stays at -50 and the right edge
        /// moves from 50 to 100.
        /// </summary>
        public override void ReshapeBounds(Vector3 dMin, Vector3 dMax)
        {
            float errorMultiplier = 0.1f;
            var sprDef = CurrentSprite;
            Vector3 scale = new Vector3(Mathf.Abs(_scale.x), Mathf.Abs(_scale.y), Mathf.Abs(_scale.z));
            Vector3 oldMin = Vector3.Scale(sprDef.untrimmedBoundsData[0], _scale) - 0.5f * Vector3.Scale(sprDef.untrimmedBoundsData[1], scale);
            Vector3 oldDimensions = Vector3.Scale(sprDef.untrimmedBoundsData[1], scale);
            Vector3 newDimensions = oldDimensions + dMax - dMin;

            // new scale
            Vector3 newScale = newDimensions;
            newScale.x /= sprDef.untrimmedBoundsData[1].x;
            newScale.y /= sprDef.untrimmedBoundsData[1].y;

            // Calculate error
            if (((sprDef.untrimmedBoundsData[1].x * newScale.x) < (sprDef.texelSize.x * errorMultiplier)) &&
                (newScale.x < scale.x))
            {
                // x overshoot
                dMin.x = 0.0f;
                // Taken when the new width would be under a tenth of a texel while shrinking: x
                // keeps its old scale with dMin.x zeroed, so the sprite cannot collapse or flip;
                // the y branch below does the same.
                newScale.x = scale.x;
            }
            if (((sprDef.untrimmedBoundsData[1].y * newScale.y) < (sprDef.texelSize.y * errorMultiplier)) &&
                (newScale.y < scale.y))
            {
                // y overshoot
                dMin.y = 0.0f;
                newScale.y = scale.y;
            }

            // A near-zero scale gives ratio 0 instead of dividing by zero.
            Vector2 ratio = new Vector3((Mathf.Approximately(scale.x, 0)) ? 0 : newScale.x / scale.x, (Mathf.Approximately(scale.y, 0)) ? 0 : newScale.y / scale.y);
            Vector3 newMin = new Vector3(oldMin.x * ratio.x, oldMin.y * ratio.y);
            Vector3 offset = dMin + oldMin - newMin;
            offset.z = 0;

            // The offset is local, so TransformPoint converts it to a world position; z stays
            // unchanged in both offset and scale.
            transform.position = transform.TransformPoint(offset);
            this.scale = new Vector3(_scale.x * ratio.x, _scale.y * ratio.y, _scale.z);
        }

        protected void FixUVs()
        {
            // Meshes without exactly four vertices keep the definition UVs already assigned.
            if (mesh.vertexCount != 4)
                return;

            mesh.uv = collectionInst.spriteDefinitions[spriteId].uvs;

            // mesh.uv returns a copy, so edits are made on a local array and assigned back
            // afterwards.
            var newUV = new Vector2[mesh.uv.Length];

            for (var i = 0; i < newUV.Length; i++)
            {
                newUV[i] = mesh.uv[i];
            }

            var indices = getIndices();
            // The same cut as the positions: with fillValue 0.25 and u running from 0 to 1 across
            // a pair, the moving UV becomes 1 - (1 - 0) * 0.75 = 0.25, so a quarter of the texture
            // fills the shortened quad.
            newUV[indices[1]] -= (mesh.uv[indices[1]] - mesh.uv[indices[0]]) * (1 - fillValue);
            newUV[indices[3]] -= (mesh.uv[indices[3]] - mesh.uv[indices[2]]) * (1 - fillValue);

            mesh.uv = newUV;
        }

        private void swap(ref int a, ref int b)
        {
            var temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        /// Returns two vertex pairs in which the second vertex moves toward the first: horizontal
        /// pairs vertices 0-1 and 2-3, vertical pairs 0-2 and 1-3, and inversion swaps each pair so
        /// the opposite edge stays fixed. A direction matching neither branch leaves all four at 0,
        /// which produces no cut.
        /// </summary>
        private int[] getIndices()
        {
            var result = new int[4];

            if (fillDirection == FillDirection.Horizontal)
            {
                result[0] = 0;
                result[1] = 1;
                result[2] = 2;
                result[3] = 3;
            }
            else if (fillDirection == FillDirection.Vertical)
            {
                result[0] = 0;
                result[1] = 2;
                result[2] = 1;
                result[3] = 3;
            }

            if (isFillInverted)
            {
                swap(ref result[0], ref result[1]);
                swap(ref result[2], ref result[3]);
            }

            return result;
        }

        protected override void SetPositions(Vector3[] positions, Vector3[] normals, Vector4[] tangents)
        {
            var sprDef = collectionInst.spriteDefinitions[spriteId];
            var vertLen = GetNumVertices();

            // Positions are the definition's positions scaled per axis by _scale, so a negative
            // component mirrors the sprite on that axis.
            for (var i = 0; i < vertLen; i++)
            {
                positions[i].x = sprDef.positions[i].x * _scale.x;
                positions[i].y = sprDef.positions[i].y * _scale.y;
                positions[i].z = sprDef.positions[i].z * _scale.z;
            }

            if (vertLen == 4)
            {
                var indices = getIndices();
                // With fillValue 0.25 and a pair at x = -50 and 50, the moving vertex goes to 50 -
                // 100 * 0.75 = -25, leaving a quarter of the width.
                positions[indices[1]] -= (positions[indices[1]] - positions[indices[0]]) * (1 - fillValue);
                positions[indices[3]] -= (positions[indices[3]] - positions[indices[2]]) * (1 - fillValue);
            }

            // Normals and tangents are copied only when the target arrays match the definition's
            // counts; arrays sized otherwise are left untouched.
            if (normals.Length == sprDef.normals.Length)
            {
                for (int i = 0; i < normals.Length; ++i)
                {
                    normals[i] = sprDef.normals[i];
                }
            }

            if (tangents.Length == sprDef.tangents.Length)
            {
                for (int i = 0; i < tangents.Length; ++i)
                {
                    tangents[i] = sprDef.tangents[i];
                }
            }
        }

        /// <summary>
        /// Context-menu helper that places a sphere child at each current mesh vertex, named by its
        /// index and scaled by 20, showing where the cut vertices lie.
        /// </summary>
        [ContextMenu("TEMP")]
        public void MarkVertices()
        {
            for (var i = 0; i < mesh.vertices.Length; i++)
            {
                var vert = mesh.vertices[i];
                var go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                go.transform.parent = transform;
                go.transform.localPosition = vert;
                go.transform.localScale = Vector3.one * 20;
                go.name = i.ToString();
            }
        }
    }
}
