using Newtonsoft.Json;
using System.Collections.Generic;

namespace TMSShared
{
    /// <summary>
    /// Represents a single Biblical topic for public talks, study edition articles, or our
    /// CBS.
    /// </summary>
    public class Study
    {

        [JsonProperty("study")]
        public int StudyNum { get; set; }

        [JsonProperty("desc")]
        public string Description { get; set; }

        [JsonProperty("summary")]
        public string Summary { get; set; }


        [JsonProperty("points")]
        public List<string> StudyPoints { get; set; }

        /// <summary>
        /// e.g. #13 Satan's Incitement to Revolt
        /// </summary>
        /// <returns></returns>
        public string GetFullDescription()
        {
            // A StudyNum of 0 means no study is set, so the method returns null rather than "#0
            // ...".
            if (StudyNum == 0)
            {
                return null;
            }
            // For example, StudyNum 13 with Description "Satan's Incitement to Revolt" gives "#13
            // Satan's Incitement to Revolt".
            return "#" + StudyNum.ToString() + " " + Description;
        }
    }
}
