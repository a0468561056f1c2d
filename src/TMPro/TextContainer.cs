/*
 * Shared text types: enums for anchoring, alignment, texture mapping, font style and masking, plus
 * plain structs for mesh buffers, per-character data, text metrics, word-wrap state and line data.
 * Every struct here is a value type, so assignment copies all of its fields, and a WordWrapState
 * copy carries its own LineInfo.
 */
using UnityEngine;


namespace TMPro
{
    #region Enumerations

    public enum AnchorPositions { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight, BaseLine }

    public enum Compute_DistanceTransform_EventTypes { Processing, Completed }

    public enum TextureMappingOptions { Character, Line, Paragraph, MatchAspect };

    /// <summary>
    /// Bit values 1, 2 and 4 combine by OR, and all eight mixes are named, e.g. BoldItalicUnderline
    /// is 1|2|4 = 7; test a single style with (style &amp; FontStyles.Italic) != 0.
    /// </summary>
    public enum FontStyles { Normal = 0x0, Bold = 0x1, Italic = 0x2, Underline = 0x4, BoldItalic = Bold | Italic, BoldUnderline = Bold | Underline, BoldItalicUnderline = Bold | Italic | Underline, ItalicUnderline = Italic | Underline };

    /// <summary>
    /// Explicit values pin the numeric codes at 0 to 3.
    /// </summary>
    public enum AlignmentTypes { Left = 0, Center = 1, Right = 2, Justified = 3 };

    public enum MaskingOffsetMode { Percentage, Pixel };

    public enum MaskingTypes { MaskOff, MaskHard, MaskSoft };

    #endregion
    
    #region Structures

    /// <summary>
    /// Arrays are reference types, so copying this struct shares the same vertex, UV, colour,
    /// normal and tangent buffers instead of duplicating them.
    /// </summary>
    public struct TMPro_MeshInfo
    {
        public Vector3[] vertices;
        public Vector2[] uv0s;
        public Vector2[] uv2s;
        public Color32[] vertexColors;
        public Vector3[] normals;
        public Vector4[] tangents;
    }


    public struct TMPro_CharacterInfo
    {
        /// <summary>
        /// A C# char is one UTF-16 code unit, hence 2 bytes; the short fields below cap line,
        /// character and vertex numbers at 32767.
        /// </summary>
        public char character;                      // 2 bytes
        public short lineNumber;                    // 2 bytes
        public short charNumber;                    // 2 bytes
        public short index;                         // 2 bytes
        public short vertexIndex;                   // 2 bytes
        public Vector3 bottomLeft;                  // 12 bytes + 12 bytes + 12 bytes + 12 bytes = 48 bytes
        public Vector3 topRight;
        public float topLine;
        public float baseLine;
        public float bottomLine;
        public float aspectRatio;
        public float scale;
        public Color32 color;                       // 4 bytes
        public FontStyles style;
        public bool isVisible;                      // 1 byte
    }


    public struct TMPro_TextMetrics
    {
        public int characterCount;
        public int wordCount;
        public int spaceCount;
        public int lineCount;
        public Rect textRect;
    }


    /// <summary>
    /// Structure to hold state information for word wrapping.
    /// </summary>
    public struct WordWrapState
    {
        public int previous_WordBreak;
        public int total_CharacterCount;        // Counter we use to track the number of Visible Characters.
        public int visible_CharacterCount;      // Handles the total character count used for MaxFontSize & Auto Sizing.
        public float maxLineLength;
        public int wordCount;                   // Total number of visible words.
        public FontStyles fontStyle;
        public float fontScale;
        public float xAdvance;
        public float baselineOffset;            // Used for superscript and subscript.
        /// <summary>
        /// Copied by value with the rest of the state, so a saved copy keeps this line's counts and
        /// length even while the live line keeps growing.
        /// </summary>
        public LineInfo lineInfo;
        public Color32 vertexColor;
        public Extents meshExtents;
    }


    public struct LineInfo
    {
        public int characterCount;
        public int spaceCount;
        public int wordCount;
        public int firstCharacterIndex;
        public int lastCharacterIndex;
        public float lineLength;
        public Extents lineExtents;
    }

    #endregion

}
