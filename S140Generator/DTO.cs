using System.Collections.Generic;
using DW.RtfWriter;

namespace S140Generator
{
    /// <summary>
    /// What GenerateS140 writes: the schedule's title and its weeks, two to a page.
    /// </summary>
    public class DTO
    {
        public PaperSize PaperSize { get; set; } = PaperSize.A4;
        public List<Week> Weeks { get; set; } = new List<Week>();
        public string CongregationName { get; set; }
        public string MainTitle { get; set; }
    }

    /// <summary>
    /// One week: its date and chairman, the auxiliary classroom's counselor, and either its
    /// sections or, when CancelReason is set, a cancellation notice.
    /// </summary>
    public class Week
    {
        public string DateHeading { get; set; }
        public string ChairmanLabel { get; set; }
        public string ChairmanName { get; set; }
        public string AuxLabel { get; set; }
        public string AuxName { get; set; }
        public string CancelReason { get; set; }
        public List<MeetingSection> MeetingSections { get; set; } = new List<MeetingSection>();
    }

    /// <summary>
    /// One table of the week; LeftHeading and RightHeading name the two classrooms.
    /// </summary>
    public class MeetingSection
    {
        public ColorDescriptor SectionColor { get; set; }
        public string SectionTitle { get; set; }
        public string LeftHeading { get; set; }
        public string RightHeading { get; set; }
        public List<LineItem> LineItems { get; set; } = new List<LineItem>();
    }

    /// <summary>
    /// One part: the left side is the auxiliary classroom, the right side the main hall.
    /// </summary>
    public class LineItem
    {
        public string StartTime { get; set; }
        public string Description { get; set; }
        public string LeftLabel { get; set; }
        public string LeftName { get; set; }
        public string RightLabel { get; set; }
        public string RightName { get; set; }
    }
}
