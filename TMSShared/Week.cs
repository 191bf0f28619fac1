using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace TMSShared
{
    public class Week
    {
        [JsonProperty("w")]
        public string WeekId { get; set; }

        [JsonProperty("co")]
        public bool IsCOVisit { get; set; }

        [JsonProperty("assbly")]
        public bool IsAssembly { get; set; }

        [JsonProperty("reason")]
        public string CancelReason { get; set; }

        [JsonProperty("classCount")]
        public int CLMClassCount { get; set; }

        /// <summary>
        /// Not stored in db.
        /// </summary>
        [JsonIgnore]
        public Meeting CLMMeeting { get; set; }

        [JsonIgnore]
        public DateTime ActualStartDateTime { get; set; }

        /// <summary>
        /// Returns either the reason, or "Assembly", or null
        /// </summary>
        /// <returns></returns>
        public string GetCancellationCaption()
        {
            // A CancelReason that is not blank takes precedence over the assembly caption.
            if (!String.IsNullOrWhiteSpace(CancelReason))
            {
                return CancelReason;
            }
            else if (IsAssembly)
            {
                return "Assembly";
            }
            return null;
        }

        /// <summary>
        /// Flags this date as cancelled
        /// </summary>
        /// <returns></returns>
        public bool GetIsCancelled()
        {
           // A whitespace-only CancelReason does not count as cancelled, nor as a caption.
           return (IsAssembly || !String.IsNullOrWhiteSpace(CancelReason));
        }

        public List<Meeting> Meetings { get; set; } = new List<Meeting>();

    }
}
