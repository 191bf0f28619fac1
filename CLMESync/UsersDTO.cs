/*
 * Shape of one user sent as JSON to the web app's users endpoint.
 */
namespace CLMESync
{
    public class UsersDTO
    {
        public string CongID { get; set; }
        public string Email { get; set; }
        public int StudentID { get; set; }
        public string FullName { get; set; }
    }
}
