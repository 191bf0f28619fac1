namespace TMSShared
{
    /// <summary>
    /// One student given one part; Meeting.GetChairman reads the student.
    /// </summary>
    public class Assignment
    {
        public Student Student { get; set; }
    }
}
