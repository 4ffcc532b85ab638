/*
 * Adds extra horizontal space between the characters of a UI Text by shifting each glyph's
 * vertices after the text mesh is built. ModifyMesh reads the vertex stream and hands it to
 * ModifyVertices, which offsets each character's six vertices by a per-character amount plus an
 * alignment shift. The mesh is then rebuilt from the moved vertices.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;


namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/Letter Spacing", 14)]
    public class LetterSpacing : BaseMeshEffect
    {
        /// <summary>
        /// Spacing is in hundredths of the font size: 10 at font size 40 adds 4 units per
        /// character.
        /// </summary>
        [SerializeField]
        private float
            m_spacing = 0f;

        protected LetterSpacing ()
        {
        }

        public float spacing {
            get { return m_spacing; }
            // Marking the graphic's vertices dirty makes Unity rebuild the mesh, which runs
            // ModifyMesh again.
            set {
                if (m_spacing == value)
                    return;
                m_spacing = value;
                if (graphic != null)
                    graphic.SetVerticesDirty ();
            }
        }

        public override void ModifyMesh (VertexHelper vh)
        {
            if (!IsActive ())
                return;

            List<UIVertex>
                verts = new List<UIVertex> ();
            // The triangle stream holds six vertices per glyph quad, the layout ModifyVertices
            // indexes.
            vh.GetUIVertexStream (verts);
            ModifyVertices (verts);
            vh.Clear ();
            vh.AddUIVertexTriangleStream (verts);

        }

        public void ModifyVertices (List<UIVertex> verts)
        {
            if (!IsActive ())
                return;

            Text text = GetComponent<Text> ();

            if (text == null) {
                Debug.LogWarning ("LetterSpacing: Missing Text component");
                return;

            }

            string[] lines = text.text.Split ('\n');


            Vector3 letterOffset;
            float letterSpacing = (spacing * text.fontSize) / 100f;
            float alignmentFactor = 0;


            int glyphIdx = 0;
            // alignmentFactor is 0 for left, 0.5 for center and 1 for right alignment.
            switch (text.alignment) {
                case TextAnchor.LowerLeft:
                case TextAnchor.MiddleLeft:
                case TextAnchor.UpperLeft:
                    alignmentFactor = 0f;
                    break;
                case TextAnchor.LowerCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.UpperCenter:
                    alignmentFactor = 0.5f;
                    break;
                case TextAnchor.LowerRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.UpperRight:
                    alignmentFactor = 1f;
                    break;
            }


            for (int lineIdx = 0; lineIdx < lines.Length; ++lineIdx) {
                string line = lines [lineIdx];


                // lineOffset keeps the line's alignment: a centered 5-character line with spacing
                // 4 gets 4 × 4 × 0.5 = 8, so its characters move by -8, -4, 0, 4 and 8.
                float lineOffset = ((line.Length - 1) * letterSpacing * alignmentFactor);


                for (int charIdx = 0; charIdx < line.Length; ++charIdx) {

                    int index = glyphIdx * 6 + 0;
                    int index1 = glyphIdx * 6 + 1;
                    int index2 = glyphIdx * 6 + 2;
                    int index3 = glyphIdx * 6 + 3;
                    int index4 = glyphIdx * 6 + 4;
                    int index5 = glyphIdx * 6 + 5;

                    // Stops once the stream has fewer glyphs than characters, leaving the rest
                    // unmoved.
                    if (index5 > verts.Count - 1) {
                        return;

                    }
                    // UIVertex is a struct, so each vertex is copied, changed and written back.
                    UIVertex lVert = verts [index];
                    UIVertex lVert1 = verts [index1];
                    UIVertex lVert2 = verts [index2];
                    UIVertex lVert3 = verts [index3];
                    UIVertex lVert4 = verts [index4];
                    UIVertex lVert5 = verts [index5];

                    letterOffset = Vector3.right * ((letterSpacing * charIdx) - lineOffset);

                    lVert.position += letterOffset;
                    lVert1.position += letterOffset;
                    lVert2.position += letterOffset;
                    lVert3.position += letterOffset;
                    lVert4.position += letterOffset;
                    lVert5.position += letterOffset;

                    verts [index] = lVert;
                    verts [index1] = lVert1;
                    verts [index2] = lVert2;
                    verts [index3] = lVert3;
                    verts [index4] = lVert4;
                    verts [index5] = lVert5;

                    ++glyphIdx;
                }
                ++glyphIdx; // Skip new lines

            }
        }
    }
}
