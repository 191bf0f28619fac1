using System;

namespace TMSShared
{
    /// <summary>
    /// A past assignment or duty; Student.AssignmentHistoryRecent filters and sorts by its date.
    /// </summary>
    public class AssignmentHistory
    {
        public DateTime AssignmentDate { get; set; }
    }
}
