/*
 * Carries a congregation ID and PIN with a list of students, each given by ID, email and full
 * name.
 */
using System.Collections.Generic;

namespace TMSShared
{
    public class UserPutDTO
    {
        public string CongID { get; set; }

        public string Pin { get; set; }

        /// <summary>
        /// Starts empty, so entries can be added straight away.
        /// </summary>
        public List<UserPutDTOItem> Items { get; set; } = new List<UserPutDTOItem>();
    }

    public class UserPutDTOItem
    {
        public int StudentID { get; set; }

        public string Email { get; set; }

        public string FullName { get; set; }

    }
}
