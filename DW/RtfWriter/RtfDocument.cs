using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace DW.RtfWriter
{
    /// <summary>
    /// A font of the document's font table, made by RtfDocument.createFont.
    /// </summary>
    public class FontDescriptor
    {
        internal int Index;
    }

    /// <summary>
    /// A colour of the document's colour table, made by RtfDocument.createColor.
    /// </summary>
    public class ColorDescriptor
    {
        internal int Index;
    }

    /// <summary>
    /// Not written yet; only declared.
    /// </summary>
    public class RtfImage
    {
    }

    /// <summary>
    /// Paragraphs and tables in the order they were added.
    /// </summary>
    public class RtfBlockList
    {
        internal readonly List<object> Blocks = new List<object>();

        public RtfParagraph addParagraph()
        {
            RtfParagraph par = new RtfParagraph();
            Blocks.Add(par);
            return par;
        }

        internal void Render(StringBuilder rtf)
        {
            foreach (object block in Blocks)
            {
                if (block is RtfParagraph par)
                    par.Render(rtf, false, true);
                else
                    ((RtfTable)block).Render(rtf);
            }
        }
    }

    /// <summary>
    /// An RTF 1.x document: its fonts, colours, page, footer and body. Sizes are in points.
    /// </summary>
    public class RtfDocument : RtfBlockList
    {
        private readonly List<string> fonts = new List<string>();
        private readonly List<Color> colors = new List<Color>();
        private readonly PaperSize paperSize;
        private readonly Lcid lcid;

        public RtfBlockList Footer { get; } = new RtfBlockList();

        public RtfDocument(PaperSize paperSize, PaperOrientation orientation, Lcid lcid)
        {
            this.paperSize = paperSize;
            this.lcid = lcid;
        }

        public FontDescriptor createFont(string name)
        {
            fonts.Add(name);
            return new FontDescriptor { Index = fonts.Count - 1 };
        }

        /// <summary>
        /// Index 0 of the colour table is the automatic colour, so the first one made is 1.
        /// </summary>
        public ColorDescriptor createColor(Color color)
        {
            colors.Add(color);
            return new ColorDescriptor { Index = colors.Count };
        }

        /// <summary>
        /// fontSize is the size of the text that the table's cells add.
        /// </summary>
        public RtfTable addTable(int rowCount, int colCount, float fontSize)
        {
            RtfTable table = new RtfTable(rowCount, colCount, fontSize);
            Blocks.Add(table);
            return table;
        }

        public void save(string path)
        {
            StringBuilder rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0\deflang").Append((int)lcid).Append(@"{\fonttbl");
            for (int i = 0; i < fonts.Count; i++)
                rtf.Append(@"{\f").Append(i).Append(@"\fnil ").Append(RtfParagraph.Escape(fonts[i])).Append(";}");
            rtf.Append(@"}{\colortbl ;");
            foreach (Color color in colors)
                rtf.Append(@"\red").Append(color.R).Append(@"\green").Append(color.G).Append(@"\blue").Append(color.B).Append(";");
            rtf.Append("}\n");
            // Portrait A4 or Letter, in twips, with half-inch margins.
            rtf.Append(paperSize == PaperSize.Letter ? @"\paperw12240\paperh15840" : @"\paperw11906\paperh16838");
            rtf.Append(@"\margl720\margr720\margt720\margb720\lang").Append((int)lcid).Append("\n");
            rtf.Append(@"{\footer ");
            Footer.Render(rtf);
            rtf.Append("}\n");
            Render(rtf);
            rtf.Append("}");
            File.WriteAllText(path, rtf.ToString(), Encoding.ASCII);
        }
    }
}
