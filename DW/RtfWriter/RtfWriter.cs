using System;

namespace DW.RtfWriter
{
    #region Enums

    /// <summary>
    /// The style used for cell and table borders. Use <code>Custom</code> for a border with style not explicitly
    /// defined.
    /// </summary>
    public enum BorderStyle
    {
        /// <summary>No border is defined.</summary>
        None,
        /// <summary>A single border line.</summary>
        Single,
        /// <summary>A dotted line border.</summary>
        Dotted,
        /// <summary>A dashed border.</summary>
        Dashed,
        /// <summary>A double border.</summary>
        Double,
        /// <summary>An unspecified style.</summary>
        Custom,
    }

    /// <summary>
    /// Supported paper sizes.
    /// </summary>
    public enum PaperSize
    {
        /// <summary>
        /// Numbering starts at 1, so A4 is 2 and the default value 0 is not a named size.
        /// </summary>
        Letter = 1,
        A4,
    }

    public enum SectionStartEnd
    {
        Start,
        End
    }

    public enum PaperOrientation
    {
        Portrait,
    }

    /// <summary>
    /// Document languages, by their Windows language id.
    /// </summary>
    public enum Lcid
    {
        English = 1033,
    }

    /// <summary>
    /// Horizontal alignment of a paragraph, or of the paragraphs that a cell adds.
    /// </summary>
    public enum Align
    {
        Left,
        Right,
    }

    public enum AlignVertical
    {
        Middle,
        Bottom,
    }

    /// <summary>
    /// A side of a paragraph or table, for its margins.
    /// </summary>
    public enum Direction
    {
        Left,
        Right,
        Bottom,
    }

    public enum FontStyleFlag
    {
        Bold,
    }
    #endregion
}
