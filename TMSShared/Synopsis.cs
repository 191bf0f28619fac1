/*
 * Holds a list of summary points, each pairing a SynopsisType and a PartType with its text. Each
 * point's type is mapped to an icon file name for display.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TMSShared
{
    public class Synopsis
    {
        /// <summary>
        /// A public field rather than a property, set to an empty list so points can be added at
        /// once.
        /// </summary>
        public List<SynopsisPoint> SynopsisPoints = new List<SynopsisPoint>();
    }

    public class SynopsisPoint
    {
        public SynopsisType SynopsisType { get; set; }

        public PartType PartType { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// There is no parameterless constructor, so every point is created with all three values.
        /// </summary>
        public SynopsisPoint(SynopsisType synopsisType, PartType partType, string description)
        {
            SynopsisType = synopsisType;
            PartType = partType;
            Description = description;
        }

        public string ImageSource
        {
            get
            {
                // Both Gem and any value outside the five named types give the diamond icon; the
                // bare file names are returned, with no path.
                switch (SynopsisType)
                {
                    case SynopsisType.Gem:
                        return "syn_diamond32.png";
                    case SynopsisType.Question:
                        return "syn_question32.png";
                    case SynopsisType.Talk:
                        return "syn_lectern32.png";
                    case SynopsisType.Demo:
                        return "syn_demo32.png";
                    case SynopsisType.Video:
                        return "syn_video32.png";
                    default:
                        return "syn_diamond32.png";
                }
            }
        }
    }
}
