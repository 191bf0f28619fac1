using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DW.RtfWriter
{
    /// <summary>
    /// Margins in points, by side; a side never set is left out.
    /// </summary>
    public class Margins
    {
        private readonly Dictionary<Direction, float> sides = new Dictionary<Direction, float>();

        public float this[Direction direction]
        {
            get { return sides.TryGetValue(direction, out float value) ? value : 0; }
            set { sides[direction] = value; }
        }

        internal void Render(StringBuilder rtf, string left, string right, string bottom)
        {
            foreach (var side in sides)
                rtf.Append(side.Key == Direction.Left ? left : side.Key == Direction.Right ? right : bottom).Append(RtfParagraph.Twips(side.Value));
        }
    }

    public class FontStyle
    {
        internal readonly HashSet<FontStyleFlag> Flags = new HashSet<FontStyleFlag>();

        public void addStyle(FontStyleFlag flag)
        {
            Flags.Add(flag);
        }
    }

    /// <summary>
    /// Character formatting; what is not set is taken from the formats beneath it.
    /// </summary>
    public class RtfCharFormat
    {
        internal int Begin, End;

        public FontDescriptor Font { get; set; }
        public float? FontSize { get; set; }
        public ColorDescriptor FgColor { get; set; }
        public FontStyle FontStyle { get; } = new FontStyle();

        internal RtfCharFormat(int begin, int end)
        {
            Begin = begin;
            End = end;
        }

        internal string Codes()
        {
            string codes = "";
            if (Font != null) codes += @"\f" + Font.Index;
            if (FontSize != null) codes += @"\fs" + (int)System.Math.Round(FontSize.Value * 2);
            if (FgColor != null) codes += @"\cf" + FgColor.Index;
            if (FontStyle.Flags.Contains(FontStyleFlag.Bold)) codes += @"\b";
            return codes;
        }

        internal RtfCharFormat Over(RtfCharFormat below)
        {
            RtfCharFormat merged = new RtfCharFormat(0, 0)
            {
                Font = Font ?? below.Font,
                FontSize = FontSize ?? below.FontSize,
                FgColor = FgColor ?? below.FgColor,
            };
            merged.FontStyle.Flags.UnionWith(below.FontStyle.Flags.Concat(FontStyle.Flags));
            return merged;
        }
    }

    public class RtfParagraph
    {
        private string text = "";
        private readonly List<RtfCharFormat> formats = new List<RtfCharFormat>();

        public Align Alignment { get; set; }
        public Margins Margins { get; } = new Margins();
        public RtfCharFormat DefaultCharFormat { get; } = new RtfCharFormat(0, int.MaxValue);

        public void setText(string text)
        {
            this.text = text ?? "";
        }

        /// <summary>
        /// A format over the whole text, whenever the text is set.
        /// </summary>
        public RtfCharFormat addCharFormat()
        {
            return addCharFormat(0, int.MaxValue);
        }

        /// <summary>
        /// A format over the characters from begin up to, not including, end. Later formats lie
        /// over earlier ones.
        /// </summary>
        public RtfCharFormat addCharFormat(int begin, int end)
        {
            RtfCharFormat format = new RtfCharFormat(begin, end);
            formats.Add(format);
            return format;
        }

        internal static string Twips(float points)
        {
            return ((int)System.Math.Round(points * 20)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Text as RTF: control characters escaped, and all but ASCII as \u escapes.
        /// </summary>
        internal static string Escape(string text)
        {
            StringBuilder rtf = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                else if (c == '\n') rtf.Append(@"\line ");
                else if (c < 0x20 || c > 0x7e) rtf.Append(@"\u").Append((short)c).Append('?');
                else rtf.Append(c);
            }
            return rtf.ToString();
        }

        /// <summary>
        /// Writes the paragraph; in a table cell the last paragraph ends the cell instead.
        /// </summary>
        internal void Render(StringBuilder rtf, bool inTable, bool last)
        {
            rtf.Append(@"\pard\plain").Append(inTable ? @"\intbl" : "").Append(Alignment == Align.Right ? @"\qr" : @"\ql");
            Margins.Render(rtf, @"\li", @"\ri", @"\sa");
            rtf.Append(' ');
            // Runs of characters whose formats are the same.
            string[] codes = Enumerable.Range(0, text.Length).Select(i => FormatAt(i).Codes()).ToArray();
            int start = 0;
            for (int i = 1; i <= text.Length; i++)
            {
                if (i == text.Length || codes[i] != codes[start])
                {
                    rtf.Append('{').Append(codes[start]).Append(' ').Append(Escape(text.Substring(start, i - start))).Append('}');
                    start = i;
                }
            }
            rtf.Append(inTable && last ? @"\cell" : @"\par").Append('\n');
        }

        private RtfCharFormat FormatAt(int index)
        {
            return formats.Where(f => index >= f.Begin && index < f.End).Aggregate(DefaultCharFormat, (below, f) => f.Over(below));
        }
    }
}
