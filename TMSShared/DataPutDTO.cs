/*
 * Carries a congregation's name, ID, PIN, registration key and machine name together with named
 * data items. Each item pairs a name with a string of data.
 */
using System.Collections.Generic;

namespace TMSShared
{
    public class DataPutDTO
    {
        public string CongName { get; set; }

        public string CongID { get; set; }

        public string Pin { get; set; }

        public string RegKey { get; set; }

        public string MachineName { get; set; }

        /// <summary>
        /// Starts empty, so items can be added to a new instance without a null check.
        /// </summary>
        public List<DataPutDTOItem> Items { get; set; } = new List<DataPutDTOItem>();
    }

    public class DataPutDTOItem
    {
        public string Name { get; set; }

        public string Data { get; set; }
    }
}
