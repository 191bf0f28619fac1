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
    #endregion
}
