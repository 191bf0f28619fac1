/*
 * Describes one notification to a student: title, body, sender, and whether to send only a push.
 * For a calendar entry it also carries a location and start and end times.
 */
using System;

namespace TMSShared
{
    public class PushDTO
    {
        public string CongID { get; set; }

        public int StudentID { get; set; }

        public string Title { get; set; }

        public string Body { get; set; }

        public string FromName { get; set; }

        public string FromAddr { get; set; }

        public bool PushOnly { get; set; }

        public bool UseIcal { get; set; }

        public string Location { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }
}
