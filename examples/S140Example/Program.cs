/*
 * Fills a DTO with five weeks that each carry the same four sections, marks the third week as
 * cancelled, and passes the DTO with an output path to S140.GenerateS140. The weeks share one
 * chairman and one counselor, and their dates step by seven days.
 */
using System;
using S140Generator;

namespace S140Example
{
    /// <summary>
    /// Writes a five-week S-140 schedule, with an auxiliary classroom and one cancelled week, to the
    /// file named on the command line (default S-140.rtf).
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // PaperSize is not set, so it keeps the DTO's default of A4.
            DTO dto = new DTO { CongregationName = "Riverside", MainTitle = "Midweek Meeting Schedule" };
            for (int i = 0; i < 5; i++)
            {
                // The heading joins the date, formatted with the current culture's month name, to
                // chapter 40 + i; for i = 1 that is chapter 41.
                Week week = new Week { DateHeading = new DateTime(2026, 1, 5).AddDays(7 * i).ToString("MMMM d") + " | ISAIAH " + (40 + i), ChairmanLabel = "Chairman", ChairmanName = "Tom Hale", AuxLabel = "Auxiliary Classroom Counselor", AuxName = "Sam Ortiz" };
                if (i == 2)
                {
                    // The cancelled week still gets the four sections below, since nothing skips
                    // them.
                    week.CancelReason = "Circuit assembly: no meeting this week";
                }
                // LineItems = { ... } adds to the list that MeetingSection already creates instead
                // of replacing it; this first section has no title or headings and fills only its
                // right side.
                week.MeetingSections.Add(new MeetingSection { LineItems = { new LineItem { StartTime = "7:00", Description = "Song 12", RightLabel = "Prayer", RightName = "Ed Park" } } });
                week.MeetingSections.Add(new MeetingSection { SectionTitle = "TREASURES FROM GOD'S WORD", LeftHeading = "Auxiliary Classroom", RightHeading = "Main Hall", LineItems = { new LineItem { StartTime = "7:05", Description = "Bible Reading (4 min.)", LeftLabel = "Student", LeftName = "Ann Lee", RightName = "Bob Ray" } } });
                week.MeetingSections.Add(new MeetingSection { SectionTitle = "APPLY YOURSELF TO THE FIELD MINISTRY", LineItems = { new LineItem { StartTime = "7:20", Description = "Starting a Conversation (3 min.)", LeftLabel = "Student/Assistant", LeftName = "Joy Kim/Eva Cole", RightName = "Liz Fox/Mia Dunn" } } });
                week.MeetingSections.Add(new MeetingSection { SectionTitle = "LIVING AS CHRISTIANS", LineItems = { new LineItem { StartTime = "7:45", Description = "Congregation Bible Study (30 min.)", RightLabel = "Conductor/Reader", RightName = "Ian Ross/Leo Wu" } } });
                dto.Weeks.Add(week);
            }
            // The default name is relative, so the file is written in the working directory.
            string path = args.Length > 0 ? args[0] : "S-140.rtf";
            S140.GenerateS140(dto, path);
            Console.WriteLine("Wrote " + path);
        }
    }
}
