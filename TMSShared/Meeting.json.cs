/*
 * Models a meeting as a list of parts with times, lengths and assignments, and maps each part type
 * to one of three sections for coloring. Part.SectionType feeds MeetingSection's two color
 * methods, which return Transparent for any section outside the three. Meeting.GetChairman reads
 * the student of the first assignment on the first Song1 part and returns null when that lookup
 * fails.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TMSShared
{
	/// <summary>
	/// Key and text pair; the empty constructor lets it be created blank and filled through its
	/// setters.
	/// </summary>
	public class MeetingComment
	{
		public string Key { get; set; }
		public string Text { get; set; }
		public MeetingComment() { }
	}


	public static class MeetingSection
	{
		/// <summary>
		/// Accent color per section; any other value, including Unknown, falls to Transparent.
		/// </summary>
		public static Color GetSectionColor(MeetingSectionType type)
		{
			switch (type)
			{
				case MeetingSectionType.Treasures:
					return Color.FromHex("#606970");//606970
				case MeetingSectionType.Apply:
					return Color.FromHex("#BF852A");//BF852A
				case MeetingSectionType.LAC:
					return Color.FromHex("#951B2A");//951B2A
				default:
					return Color.Transparent;
			}
		}

		/// <summary>
		/// Background companion to GetSectionColor for the same three sections, also Transparent
		/// otherwise.
		/// </summary>
		public static Color GetSectionColorBackground(MeetingSectionType type)
		{
			switch (type)
			{
				case MeetingSectionType.Treasures:
					return Color.FromHex("#F0F1F2");
				case MeetingSectionType.Apply:
					return Color.FromHex("#F9F3EB");
				case MeetingSectionType.LAC:
					return Color.FromHex("#F5EAEB");
				default:
					return Color.Transparent;
			}
		}
	}


	public class Meeting
	{
		public MeetingType MeetingType { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }
		public string Description { get; set; }
		public List<Part> Parts { get; set; } = new List<Part>();

		/// <summary>
		/// If no Song1 part exists, FirstOrDefault yields null and the member access throws; if
		/// that part has no assignments, index 0 throws; a null Parts makes Where throw. The catch
		/// turns each into null. Example: parts Song1 with assignments [A, B] then TreasTalk
		/// returns A's Student.
		/// </summary>
		public Student GetChairman()
		{
			try
			{
				return Parts.Where(x => x.PartType == PartType.Song1).FirstOrDefault().Assignments[0].Student;
			}
			catch
			{
				return null;
			}
		}
	}
	public class Part
	{
		/// <summary>
		/// Every property of Part carries JsonIgnore, so Newtonsoft neither writes nor reads any of
		/// them.
		/// </summary>
		[JsonIgnore]
		public PartType PartType { get; set; }
		[JsonIgnore]
		public string Title { get; set; }
		[JsonIgnore]
		public string Theme { get; set; }
		[JsonIgnore]
		public string Detail { get; set; }
		[JsonIgnore]
		public int? Study { get; set; }
		[JsonIgnore]
		public int Length { get; set; } //In minutes
		[JsonIgnore]
		public bool LocalNeeds { get; set; }
		[JsonIgnore]
		public PartLocation Location { get; set; }
		[JsonIgnore]
		public List<Assignment> Assignments { get; set; } = new List<Assignment>();
		[JsonIgnore]
		public DateTime PartStartDateTime { get; set; }
		[JsonIgnore]
		public DateTime PartEndDateTime { get; set; }
		[JsonIgnore]
		public string PartID { get; set; }
		[JsonIgnore]
		public string WeekID { get; set; }
		/// <summary>
		/// Seconds here but minutes in Length: Length 4 equals 240 seconds.
		/// </summary>
		[JsonIgnore]
		public int LengthCounselSeconds { get; set; } //In seconds

        /// <summary>
        /// Computed from PartType on each read; unlisted types give Unknown, which the color
        /// methods render as Transparent.
        /// </summary>
        [JsonIgnore]
        public MeetingSectionType SectionType
        {
            get
            {
                switch (PartType)
                {
                    case PartType.Song1:
                    case PartType.OpeningComments:
                    case PartType.TreasTalk:
                    case PartType.TreasDigging:
                    case PartType.BibleReading:
                        return MeetingSectionType.Treasures;
                    case PartType.Apply1:
                    case PartType.Apply2:
                    case PartType.Apply3:
                    case PartType.Apply4:
                        return MeetingSectionType.Apply;
                    case PartType.Song2:
                    case PartType.LAC1:
                    case PartType.LAC2:
                    case PartType.CBS:
                    case PartType.ClosingComments:
                    case PartType.Song3:
                        return MeetingSectionType.LAC;
                    default:
                        return MeetingSectionType.Unknown;
                }
            }
        }
	}
	public class Song
	{
		public int SongNum { get; set; }
		public string Title { get; set; }
		public string Scripture { get; set; }
	}
}
