/*
 * Holds a SAS string plus a separate expiry time for each of seven areas; DateTimeOffset keeps
 * each expiry's UTC offset.
 */
using System;

namespace CLMESync
{
    public class SASResponse
    {
        public string SASData { get; set; }
        public DateTimeOffset ExpiryOffsetData { get; set; }
        public DateTimeOffset ExpiryOffsetBin { get; set; }
        public DateTimeOffset ExpiryOffsetGui { get; set; }
        public DateTimeOffset ExpiryOffsetSchedule { get; set; }
        public DateTimeOffset ExpiryOffsetSongs { get; set; }
        public DateTimeOffset ExpiryOffsetStudies { get; set; }
        public DateTimeOffset ExpiryOffsetTemplates { get; set; }
    }
}
