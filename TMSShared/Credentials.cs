/*
 * Plain holder for a student's identity, email, API token, congregation ID and debug mode.
 */
namespace TMSShared
{
    public class Credentials
    {
        public int StudentID { get; set; }

        public string Email { get; set; }

        public string APIToken { get; set; }

        public string CongID { get; set; }

        public int DebugMode { get; set; }
    }
}
