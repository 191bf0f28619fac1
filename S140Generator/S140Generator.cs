/*
 * Builds an RTF meeting schedule from a DTO of weeks and saves it to a path. GenerateS140 creates
 * the document with its two fonts and four colors, recolors the sections, then appends a title
 * table and one block of tables per week. Between weeks it adds spacers and new-page titles, so
 * the first four weeks fall two to a page. Each helper appends to the RtfDocument it is given and
 * returns it, using the static table, paragraph and format fields as shared scratch space. A week
 * is a date-and-chairman table, then either a cancellation notice or one five-column table per
 * meeting section.
 */
using System;
using System.Linq;
using System.Drawing;
using DW.RtfWriter;

namespace S140Generator
{
    public static class S140
    {

        /// <summary>
        /// Scratch handles that each helper reassigns before use; they hold no state that outlives
        /// a single helper call.
        /// </summary>
        static RtfTable table;
        static RtfParagraph par;
        static RtfImage img;
        static RtfCharFormat fmt;

        /// <summary>
        /// Set at the start of every GenerateS140 call and read by all helpers, so a helper only
        /// gets valid fonts and colors after that setup has run.
        /// </summary>
        static FontDescriptor calibri, cambria;
        static ColorDescriptor colorTreasures, colorApply, colorLAC, colorWhite;
        /// <summary>
        /// True when any line item in any week has a LeftName. Helpers then add the
        /// auxiliary-classroom headings and row; the flag is computed once for the whole document,
        /// so every week shares the same layout.
        /// </summary>
        static bool hasAuxClass;

        public static void GenerateS140(DTO dto, string outputPath)
        {
            RtfDocument doc = new RtfDocument(dto.PaperSize, PaperOrientation.Portrait, Lcid.English);

            calibri = doc.createFont("Calibri");
            cambria = doc.createFont("Cambria");

            colorTreasures = doc.createColor(Color.FromArgb(87, 90, 93));
            colorApply = doc.createColor(Color.FromArgb(190, 137, 0));
            colorLAC = doc.createColor(Color.FromArgb(126, 0, 36));
            colorWhite = doc.createColor(Color.White);

            // Must follow the createColor calls, because it copies these color descriptors into
            // the sections.
            dto = ApplyColors(dto);

            // Computed before any table is added, because AddTitle's successors
            // AddDateBibleReadingSection and AddMeetingSection read it.
            hasAuxClass = dto.Weeks.SelectMany(a => a.MeetingSections).SelectMany(b => b.LineItems).Any(z => z.LeftName != null);

            doc = AddTitle(doc, dto);

            // i counts weeks already written. After week 0 and week 2 a spacer paragraph separates
            // the pair. After week 1 a repeated title starts a new page. After week 3 one starts
            // only if more weeks follow, so six weeks give pages of 2, 2 and 2. Weeks from index 4
            // on get no spacer between them.
            int i = 0;
            foreach (Week week in dto.Weeks)
            {
                doc = AddWeek(doc, week);

                if (i == 0 || i == 2)
                {
                    doc = AddSpacer(doc);
                }
                else if (i == 1 || (i == 3 && dto.Weeks.Count > 4))
                {
                    doc = AddTitle(doc, dto, true);
                }

                i++;
            }

            // The footer gets fixed form text at 10 pt Calibri through a char format over the
            // paragraph.
            par = doc.Footer.addParagraph();
            par.setText("S-140-E  11/20");
            par.Alignment = Align.Left;
            fmt = par.addCharFormat();
            fmt.Font = calibri;
            fmt.FontSize = 10;

            par.DefaultCharFormat.FontSize = 15;
            doc.save(outputPath);

        }

        /// <summary>
        /// Builds a blank template week of four sections filled with bracketed placeholders. Its
        /// section order matches the indices ApplyColors uses, and its colors come from the static
        /// fields, so it needs GenerateS140's setup first.
        /// </summary>
        private static Week BuildWeek()
        {
            Week week = new Week();
            MeetingSection meetingSection;
            LineItem line;

            #region Song and Opening
            meetingSection = new MeetingSection() { SectionColor = colorTreasures };

            line = new LineItem
            {
                Description = "Song [Number]",
                RightLabel = "Prayer",
                RightName = "[Name]"
            };
            meetingSection.LineItems.Add(line);

            line = new LineItem { Description = "Opening Comments (1 min.)" };
            meetingSection.LineItems.Add(line);

            week.MeetingSections.Add(meetingSection);
            #endregion

            #region Treasures
            meetingSection = new MeetingSection
            {
                SectionColor = colorTreasures,
                SectionTitle = "TREASURES FROM 致力於宣讀和教導",
                LeftHeading = "Auxiliary Classroom",
                RightHeading = "Main Hall"
            };

            line = new LineItem
            {
                Description = "[Title] (10 min.)",
                RightName = "[Name]",
            };
            meetingSection.LineItems.Add(line);

            line = new LineItem
            {
                Description = "Spiritual Gems (10 min.)",
                RightName = "[Name]",
            };
            meetingSection.LineItems.Add(line);

            // Bible Reading is the only Treasures line with a LeftName, so a DTO built from this
            // template makes hasAuxClass true.
            line = new LineItem
            {
                Description = "Bible Reading (4 min.)",
                LeftLabel = "Student",
                LeftName = "[Name]",
                RightName = "[Name]",
            };
            meetingSection.LineItems.Add(line);

            week.MeetingSections.Add(meetingSection);
            #endregion

            #region Apply To Ministry
            meetingSection = new MeetingSection
            {
                SectionColor = colorApply,
                SectionTitle = "APPLY YOURSELF TO THE Первый разговор",
                LeftHeading = "Auxiliary Classroom",
                RightHeading = "Main Hall"
            };

            // Four ministry parts. The first has a LeftName but no LeftLabel, so AddMeetingSection
            // merges only columns 1–2 for it. The other three carry a label in column 2.
            for (int i = 0; i < 4; i++)
            {
                line = new LineItem();

                if (i == 0)
                {
                    line.Description = "[Title]\u2002(X min.)";
                    line.LeftName = "[Counselor]";
                    line.RightName = "[Chairman]";
                }
                else
                {
                    line.Description = "[Title]\u2002(X min.)";
                    line.LeftLabel = "Student/Assistant";
                    line.LeftName = "[Name/Name]";
                    line.RightName = "[Name/Name]";
                }

                meetingSection.LineItems.Add(line);
            }

            week.MeetingSections.Add(meetingSection);
            #endregion

            #region LAC
            meetingSection = new MeetingSection
            {
                SectionColor = colorLAC,
                SectionTitle = "LIVING AS CHRISTIANS",
            };

            line = new LineItem { Description = "Song [Number]" };
            meetingSection.LineItems.Add(line);

            line = new LineItem
            {
                Description = "[Title] (X min.)",
                RightName = "[Name]"
            };
            meetingSection.LineItems.Add(line);

            line = new LineItem
            {
                Description = "[Title] (X min.)",
                RightName = "[Name]"
            };
            meetingSection.LineItems.Add(line);

            // RightLabel with no LeftLabel or LeftName merges columns 1–2, and the label is then
            // written right-aligned into column 3.
            line = new LineItem
            {
                Description = "Congregation Bible Study\u2002(30 min.)",
                RightLabel = "Conductor/Reader",
                RightName = "[Name/Name]"
            };
            meetingSection.LineItems.Add(line);

            line = new LineItem { Description = "Concluding Comments (3 min.)" };
            meetingSection.LineItems.Add(line);

            line = new LineItem
            {
                Description = "Song [Number]",
                RightName = "[Name]",
                RightLabel = "Prayer",
            };
            meetingSection.LineItems.Add(line);


            week.MeetingSections.Add(meetingSection);
            #endregion

            return week;

        }

        /// <summary>
        /// Writes one section as a table of five columns: time, description, left label, left name
        /// or right label, and right name. It has one row per line item, plus a first row for the
        /// title when one is set.
        /// </summary>
        private static RtfDocument AddMeetingSection(RtfDocument doc, MeetingSection section)
        {
            // Four line items and a title give 5 rows; without a title the items start at row 0.
            int rows = section.LineItems.Count;
            if (section.SectionTitle != null) rows++;
            int rowIndex = 0;

            table = doc.addTable(rows, 5, 10);

            table = SetColumnWidths(table);

            if (section.SectionTitle != null)
            {
                // Title row: columns 0–2 become one shaded cell, leaving columns 3 and 4 for the
                // headings written next.
                table.merge(0, 0, 1, 3);

                table.cell(rowIndex, 0).BackgroundColour = section.SectionColor;

                par = table.cell(rowIndex, 0).addParagraph();

                fmt = par.addCharFormat();
                fmt.Font = calibri;
                fmt.FontSize = 10;
                fmt.FgColor = colorWhite;
                fmt.FontStyle.addStyle(FontStyleFlag.Bold);

                par.setText(" " + section.SectionTitle);
            }

            // rowIndex is still 0 here. Without a SectionTitle the headings land in the first line
            // item's row and share cells 3 and 4 with that item's text.
            if (hasAuxClass && section.LeftHeading != null)
            {
                par = table.cell(rowIndex, 3).addParagraph();

                table.cell(rowIndex, 3).AlignmentVertical = AlignVertical.Middle;

                par.Alignment = Align.Left;
                par.Margins[Direction.Left] = 5;

                fmt = par.addCharFormat();
                fmt.Font = calibri;
                fmt.FontSize = 8;
                fmt.FontStyle.addStyle(FontStyleFlag.Bold);
                fmt.FgColor = colorTreasures;
                par.setText(section.LeftHeading);
            }

            if (hasAuxClass && section.RightHeading != null)
            {
                par = table.cell(rowIndex, 4).addParagraph();

                table.cell(rowIndex, 4).AlignmentVertical = AlignVertical.Middle;

                fmt = par.addCharFormat();
                fmt.Font = calibri;
                fmt.FontSize = 8;
                fmt.FontStyle.addStyle(FontStyleFlag.Bold);
                fmt.FgColor = colorTreasures;
                par.setText(section.RightHeading);
            }


            // Moves past the title row so line items start on the next row.
            if (section.SectionTitle != null) rowIndex++;

            foreach (LineItem item in section.LineItems)
            {
                // Column 0 holds the item's StartTime in small bold gray.
                par = table.cell(rowIndex, 0).addParagraph();
                par.Margins[Direction.Left] = 5;

                table.cell(rowIndex, 0).AlignmentVertical = AlignVertical.Middle;

                fmt = par.addCharFormat();
                fmt.Font = calibri;
                fmt.FontSize = 9;
                fmt.FontStyle.addStyle(FontStyleFlag.Bold);
                fmt.FgColor = colorTreasures;
                par.setText(item.StartTime);

                // An item with only a description, or only a RightName, spans columns 1–3. Any
                // item without a LeftLabel spans columns 1–2 so the description can use the empty
                // label column. Column 3 stays free for LeftName or RightLabel.
                if (item.LeftLabel == null && item.RightLabel == null && item.LeftName == null) {
                    table.merge(rowIndex, 1, 1, 3);
                } else if (item.LeftLabel == null) {
                    table.merge(rowIndex, 1, 1, 2);
                }

                par = table.cell(rowIndex, 1).addParagraph();
                table.cell(rowIndex, 1).AlignmentVertical = AlignVertical.Middle;
                fmt = par.addCharFormat();
                fmt.Font = calibri;
                fmt.FontSize = 11;

                // The bullet and a space prefix the description, which shifts every description
                // index by two in the char format ranges below.
                par.setText("•" + "\u0020" + item.Description);

                // A second format starting at the bullet recolors it with the section color at 12
                // pt over the 11 pt body.
                fmt = par.addCharFormat(0, 1);
                fmt.FgColor = section.SectionColor;
                fmt.FontSize = 12;



                // Only descriptions ending in ')' get smaller timing text. LastIndexOf picks the
                // final bracket pair, so earlier brackets in a title are left alone. The text has the
                // two characters of the bullet before the description. A ')' with no '(' starts the
                // range at the space after the bullet.
                if (item.Description.EndsWith(")"))
                {
                    // Example: "Bible Reading (4 min.)" has '(' at 14 and ')' at 21. The call
                    // below passes 16 and 24, and in the full text "(4 min.)" runs from 16 to 23.
                    int idxFirstParen = item.Description.LastIndexOf('(');
                    int idxLastParen = item.Description.LastIndexOf(')');

                    fmt = par.addCharFormat(idxFirstParen + 2, idxLastParen + 3);
                    fmt.FontSize = 10;
                }

                // The left label sits right-aligned in column 2 against the name in column 3.
                if (item.LeftLabel != null)
                {
                    table.cell(rowIndex, 2).Alignment = Align.Right;
                    par = table.cell(rowIndex, 2).addParagraph();

                    table.cell(rowIndex, 2).AlignmentVertical = AlignVertical.Middle;
                    fmt = par.addCharFormat();
                    fmt.Font = calibri;
                    fmt.FontSize = 8;
                    fmt.FontStyle.addStyle(FontStyleFlag.Bold);
                    fmt.FgColor = colorTreasures;

                    par.Alignment = Align.Right;

                    par.setText(item.LeftLabel.EnsureColon());
                }

                if (item.LeftName != null)
                {
                    par = table.cell(rowIndex, 3).addParagraph();
                    par.Margins[Direction.Left] = 5;

                    table.cell(rowIndex, 3).AlignmentVertical = AlignVertical.Middle;
                    fmt = par.addCharFormat();
                    fmt.Font = calibri;
                    fmt.FontSize = 11;

                    par.setText(item.LeftName);
                }

                // RightLabel shares column 3 with LeftName. It is right-aligned with a right
                // margin so it reads as the caption for the name in column 4; an item with both
                // adds two paragraphs to that cell.
                if (item.RightLabel != null)
                {
                    par = table.cell(rowIndex, 3).addParagraph();
                    par.Margins[Direction.Right] = 5;

                    table.cell(rowIndex, 3).AlignmentVertical = AlignVertical.Middle;
                    fmt = par.addCharFormat();
                    fmt.Font = calibri;
                    fmt.FontSize = 8;
                    fmt.FontStyle.addStyle(FontStyleFlag.Bold);
                    fmt.FgColor = colorTreasures;

                    par.Alignment = Align.Right;

                    par.setText(item.RightLabel.EnsureColon());
                }

                if (item.RightName != null)
                {
                    par = table.cell(rowIndex, 4).addParagraph();
                    table.cell(rowIndex, 4).AlignmentVertical = AlignVertical.Middle;
                    fmt = par.addCharFormat();
                    fmt.Font = calibri;
                    fmt.FontSize = 11;

                    par.setText(item.RightName);
                }

                rowIndex++;
            }

            return doc;
        }

        /// <summary>
        /// The widths total 490, the same as the two columns in AddTitle, so title and section
        /// tables line up.
        /// </summary>
        private static RtfTable SetColumnWidths(RtfTable table)
        {
            table.setColWidth(0, 30);
            table.setColWidth(1, 140);
            table.setColWidth(2, 80);
            table.setColWidth(3, 120);
            table.setColWidth(4, 120);

            return table;
        }

        /// <summary>
        /// Writes the week header table. Row 0 holds the date across merged columns 0–1, then the
        /// chairman label and name in columns 3 and 4. Row 1 holds the auxiliary label and name
        /// only when hasAuxClass is set. Column 2 stays empty.
        /// </summary>
        private static RtfDocument AddDateBibleReadingSection(RtfDocument doc, Week week)
        {
            int rows = 1;
            if (hasAuxClass) rows = rows + 1;
            table = doc.addTable(rows, 5, 10);

            table = SetColumnWidths(table);

            table.merge(0, 0, 1, 2);

            //TABLE ROW 1

            //Date
            par = table.cell(0, 0).addParagraph();

            par.Margins[Direction.Left] = 5;

            fmt = par.addCharFormat();
            fmt.Font = calibri;
            fmt.FontSize = 11;
            fmt.FontStyle.addStyle(FontStyleFlag.Bold);

            par.setText(week.DateHeading);

            //Chairman Label
            par = table.cell(0, 3).addParagraph();
            par.Alignment = Align.Right;
            par.Margins[Direction.Right] = 5;

            fmt = par.addCharFormat();
            fmt.Font = calibri;
            fmt.FontSize = 8;
            fmt.FontStyle.addStyle(FontStyleFlag.Bold);
            table.cell(0, 3).AlignmentVertical = AlignVertical.Middle;
            fmt.FgColor = colorTreasures;

            // EnsureColon turns "Chairman" into "Chairman:". A null label comes back as null.
            par.setText(week.ChairmanLabel.EnsureColon());

            //Chairman Name
            par = table.cell(0, 4).addParagraph();
            par.Alignment = Align.Left;

            fmt = par.addCharFormat();
            fmt.Font = calibri;
            fmt.FontSize = 11;

            par.setText(week.ChairmanName);

            if (hasAuxClass)
            {
                //AUX CLASS Label
                par = table.cell(1, 3).addParagraph();
                par.Alignment = Align.Right;
                par.Margins[Direction.Right] = 5;

                fmt = par.addCharFormat();
                fmt.Font = calibri;
                fmt.FontSize = 8;
                fmt.FontStyle.addStyle(FontStyleFlag.Bold);
                table.cell(1, 3).AlignmentVertical = AlignVertical.Middle;
                fmt.FgColor = colorTreasures;

                par.setText(week.AuxLabel.EnsureColon());

                //AUX CLASS Name
                par = table.cell(1, 4).addParagraph();
                par.Alignment = Align.Left;

                fmt = par.addCharFormat();
                fmt.Font = calibri;
                fmt.FontSize = 11;
                par.setText(week.AuxName);
            }


            return doc;
        }

        /// <summary>
        /// Writes the cancel reason as a bold 12 pt paragraph, then three empty paragraphs as
        /// spacing in place of the section tables. Any exception is swallowed, and the paragraphs
        /// added before the failure stay in the document.
        /// </summary>
        private static RtfDocument AddCancellation(RtfDocument doc, string cancelReason)
        {
            try
            {
                RtfParagraph cancelPar = doc.addParagraph();
                RtfCharFormat cancelFmt = cancelPar.addCharFormat();
                cancelFmt.Font = calibri;
                cancelFmt.FontSize = 12;

                cancelFmt.FgColor = colorTreasures;
                cancelFmt.FontStyle.addStyle(FontStyleFlag.Bold);
                cancelPar.setText(cancelReason);

                doc.addParagraph();
                doc.addParagraph();
                doc.addParagraph();
            }
            catch
            {

            }

            return doc;
        }

        private static RtfDocument AddSpacer(RtfDocument doc)
        {
            doc.addParagraph();

            return doc;
        }
        /// <summary>
        /// Writes a one-row, two-column banner with the congregation name on the left and the main
        /// title on the right, both bottom-aligned above a bottom border. With startNewPage the
        /// table begins a new page, which is how GenerateS140 breaks pages between week pairs.
        /// </summary>
        private static RtfDocument AddTitle(RtfDocument doc, DTO dto, bool startNewPage = false)
        {
            table = doc.addTable(1, 2, 10);


            table.setColWidth(0, 90);
            table.setColWidth(1, 400);

            table.StartNewPage = startNewPage;

            table.Margins[Direction.Bottom] = 0;
            table.setBottomBorder(BorderStyle.Custom, 1);

            table.cell(0, 0).Alignment = Align.Left;
            table.cell(0, 1).Alignment = Align.Right;
            table.cell(0, 0).AlignmentVertical = AlignVertical.Bottom;
            table.cell(0, 1).AlignmentVertical = AlignVertical.Bottom;

            //CONGREGATION
            par = table.cell(0, 0).addParagraph();
            par.Margins[Direction.Left] = 5;

            fmt = par.addCharFormat();
            fmt.Font = calibri;
            fmt.FontStyle.addStyle(FontStyleFlag.Bold);
            fmt.FontSize = 11;
            par.Alignment = Align.Left;

            par.setText(dto.CongregationName);


            par = table.cell(0, 1).addParagraph();

            fmt = par.addCharFormat();
            fmt.Font = cambria;
            fmt.FontStyle.addStyle(FontStyleFlag.Bold);
            fmt.FontSize = 18;
            par.Alignment = Align.Right;

            par.setText(dto.MainTitle);


            return doc;
        }

        /// <summary>
        /// A cancelled week keeps its date and chairman header but skips every meeting section,
        /// whatever MeetingSections holds.
        /// </summary>
        private static RtfDocument AddWeek(RtfDocument doc, Week week)
        {
            doc = AddDateBibleReadingSection(doc, week);

            if (week.CancelReason != null)
            {
                doc = AddCancellation(doc, week.CancelReason);
            }
            else
            {
                foreach (MeetingSection section in week.MeetingSections)
                {
                    doc = AddMeetingSection(doc, section);
                }
            }

            return doc;
        }

        /// <summary>
        /// Recolors sections by position, overriding any SectionColor in the DTO: 0 and 1 gray, 2
        /// gold, 3 dark red. A week with fewer than four sections throws at the first missing
        /// index. The catch keeps the colors already set and moves on to the next week.
        /// </summary>
        private static DTO ApplyColors(DTO dto)
        {
            foreach (Week week in dto.Weeks)
            {
                try
                {
                    week.MeetingSections[0].SectionColor = colorTreasures;
                    week.MeetingSections[1].SectionColor = colorTreasures;
                    week.MeetingSections[2].SectionColor = colorApply;
                    week.MeetingSections[3].SectionColor = colorLAC;
                }
                catch
                {

                }
            }

            return dto;
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Appends ':' unless the string already ends with one, so "Prayer" becomes "Prayer:" and
        /// "Prayer:" stays as is. A null string throws inside the try and is returned unchanged as
        /// null.
        /// </summary>
        public static string EnsureColon(this string s)
        {
            try
            {
                if (!s.EndsWith(":"))
                {
                    s = s + ":";
                }

                return s;
            }
            catch
            {
                return s;
            }

        }

        /// <summary>
        /// Keeps the first length space-separated words and adds "..."; input with no more words
        /// than that comes back unchanged. Example: "one two three four" with length 2 gives "one
        /// two...". Consecutive spaces count as empty words, so they use up part of the limit. A
        /// null input is returned as null through the catch.
        /// </summary>
        public static string TruncateAtWord(this string input, int length)
        {
            try
            {
                string[] words = input.Split(' ');

                if (words.Length <= length)
                {
                    return input;
                }
                else
                {
                    string result = "";

                    for (int i = 0; i < Math.Min(words.Length, length); i++)
                    {
                        result = result + words[i] + " ";
                    }

                    // Trim drops the space added after the last kept word. A length of 0 or less
                    // with non-empty input gives just "...".
                    result = result.Trim() + "...";

                    return result;
                }
            }
            catch
            {
                return input;
            }

        }
    }
}
