/*
 * Records one study considered on a date, serialized under short JSON names, with a display date
 * and a caption that stay out of JSON.
 */
using Newtonsoft.Json;
using System;

namespace TMSShared
{
    public class StudyHist
    {
        [JsonProperty("id")]
        public string Key { get; set; }

        [JsonProperty("study")]
        public int StudyNum { get; set; }

        [JsonProperty("date")]
        public DateTime DateConsidered { get; set; }

        [JsonIgnore]
        public string HistDate
        {
            get
            {
                // Uses the short date pattern of the culture from GUI.GetCultureInfo, so the text
                // follows that culture and drops the time part.
                return DateConsidered.ToString(GUI.GetCultureInfo().DateTimeFormat.ShortDatePattern);
            }
        }

        [JsonIgnore]
        public string HistCaption { get; set; }
    }
}
