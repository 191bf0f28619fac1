/*
 * Models one student for JSON through Newtonsoft, using the short names in the JsonProperty
 * attributes, while JsonIgnore members hold values that are computed or set locally. Two integers
 * hold packed bits. Setting RespFlags decodes it into Responsibility and FamilyHead. UseForFlags
 * holds one bit per kind of assignment: GetUsedFor reads it, SetUsedFor changes it, and
 * UseForDescription summarizes it by calling GetUsedFor. The recent-history properties filter the
 * full history lists against the current clock each time they are read, and the label properties
 * build their text from GUI.Labels.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TMSShared
{
    public class Student
    {
        [JsonProperty("id")]
        public int StudentID { get; set; }

        /// <summary>
        /// Not serialized, so it stays 0 after deserialization until code assigns it.
        /// </summary>
        [JsonIgnore]
        public int FamilyID { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("fullname")]
        public string FullName { get; set; }

        [JsonProperty("email")]
        public string EmailAddress { get; set; }

        [JsonProperty("bro")]
        public bool IsBrother { get; set; }

        /// <summary>
        /// Serialized directly under "resp"; setting this leaves RespFlags unchanged, while setting
        /// RespFlags overwrites it, so whichever is assigned last wins.
        /// </summary>
        [JsonProperty("resp")]
        public StudentResponsibility Responsibility { get; set; }

        /// <summary>
        /// Also overwritten by the RespFlags setter, from bit 4 of the value.
        /// </summary>
        [JsonProperty("head")]
        public bool FamilyHead { get; set; }

        /// <summary>
        /// Holds the TMS_USEFOR_FLAGS_ bits below; several assignment types share one bit, as the
        /// switch in GetUsedFor shows.
        /// </summary>
        [JsonProperty("usefor")]
        public int UseForFlags { get; set; }

        [JsonProperty("remarks")]
        public string Remarks { get; set; }

        [JsonIgnore]
        public PioneerType PioneerType { get; set; }

        [JsonIgnore]
        public bool IsBethelite { get; set; }


        [JsonIgnore]
        public bool IsAppointedCOBE { get; set; }

        [JsonIgnore]
        public bool IsAppointedSecretary { get; set; }

        [JsonIgnore]
        public bool IsAppointedServiceOverseer { get; set; }

        [JsonIgnore]
        public bool IsAppointedWTConductor { get; set; }

        [JsonIgnore]
        public bool IsAppointedLaMMO { get; set; }

        [JsonIgnore]
        public bool IsAppointedPTCoordinator { get; set; }

        [JsonIgnore]
        public bool IsAppointedAccountsServant { get; set; }

        [JsonIgnore]
        public bool IsAppointedSoundCaptain { get; set; }

        [JsonIgnore]
        public bool IsAppointedLiteratureServant { get; set; }

        [JsonIgnore]
        public bool IsAppointedTerritoryServant { get; set; }

        /// <summary>
        /// Defaults to true, so a JSON payload with no "active" value produces an active student.
        /// </summary>
        [JsonProperty("active")]
        public bool IsActive { get; set; } = true;

        /// <summary>
        /// Sorted, and including only the past year or so of assignments/duties.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<AssignmentHistory> AssignmentHistoryRecent
        {
            // Returns a deferred query. The 365-day cutoff from DateTime.Now and the list's
            // contents are read each time the result is enumerated, and because the comparison is
            // strict, entries exactly at the cutoff are left out.
            get
            {
                try
                {
                    return AssignmentHistory.Where(x => x.AssignmentDate > DateTime.Now.AddDays(-365))
                            .OrderBy(y => y.AssignmentDate);
                }
                catch
                {
                    // Reached when building the query throws, for example when AssignmentHistory
                    // is null; exceptions raised later, while the result is enumerated, happen
                    // outside this block.
                    return null;
                }
            }
        }

        /// <summary>
        /// Starts empty, so a new Student can be filtered or added to without a null check.
        /// </summary>
        [JsonProperty("aHist")]
        public List<AssignmentHistory> AssignmentHistory { get; set; } = new List<AssignmentHistory>();

        [JsonProperty("sHist")]
        public List<StudyHist> StudyHistory { get; set; } = new List<StudyHist>();

        [JsonProperty("away")]
        public List<string> Away { get; set; } = new List<string>();

        /// <summary>
        /// Returns the study history of the past year, sorted by date.
        /// </summary>
        [JsonIgnore]
        public List<StudyHist> StudyHistoryRecent
        {
            // Unlike AssignmentHistoryRecent, this calls ToList, so the filter runs once, inside
            // the try, and the caller gets a snapshot rather than a live query.
            get
            {
                try
                {
                    // A record must be newer than both the 365-day cutoff and the fixed start
                    // date, so the later of the two decides: when the fixed date falls within the
                    // past year, records older than it are dropped even though they are under 365
                    // days old.
                    return StudyHistory.Where(x => x.DateConsidered > DateTime.Now.AddDays(-365)
                                                && x.DateConsidered > new DateTime(2019, 1, 1))
                            .OrderBy(y => y.DateConsidered).ToList();
                }
                catch
                {
                    // Reached when StudyHistory or one of its elements is null, giving null
                    // instead of an empty list.
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets/sets the backend value. Parses resp into responsibility and isFamilyHead
        /// </summary>
        [JsonIgnore]
        public int RespFlags
        {
            get => _respFlags;
            set
            {
                // Stored before decoding because ParseRespFlags reads the value back through the
                // getter.
                _respFlags = value;
                ParseRespFlags();
            }
        }
        private int _respFlags;

        /// <summary>
        /// Only the low two bits choose the role, and bit 4 marks the family head; higher bits are
        /// kept in _respFlags but otherwise ignored. Example: 6 gives 6 &amp; 3 = 2, Elder, and 6
        /// &amp; 4 = 4, family head; 5 gives MS and family head; both 3 and 0 give Publisher.
        /// </summary>
        private void ParseRespFlags()
        {
            if ((RespFlags & 3) == 2)
            {
                Responsibility = StudentResponsibility.Elder;
            }
            else if ((RespFlags & 3) == 1)
            {
                Responsibility = StudentResponsibility.MS;
            }
            else
            {
                Responsibility = StudentResponsibility.Publisher;
            }
            FamilyHead = (RespFlags & 4) == 4;
        }

        /// <summary>
        /// Describes the type of student, and primary responsibility.
        /// </summary>
        [JsonIgnore]
        public string StudentType
        {
            // For a brother, the base label is Brother, replaced by MS or Elder from
            // Responsibility, and when FamilyHead is set ", " plus the lower-cased family-head
            // label is appended. A sister always gets the Sister label alone, whatever
            // Responsibility or FamilyHead hold.
            get
            {
                if (IsBrother)
                {
                    string s = GUI.Labels.Brother;
                    if (Responsibility == StudentResponsibility.MS)
                    {
                        s = GUI.Labels.MS;
                    }
                    else if (Responsibility == StudentResponsibility.Elder)
                    {
                        s = GUI.Labels.Elder;
                    }
                    if (FamilyHead)
                    {
                        s = s + ", " + GUI.Labels.FamilyHead.ToLower();
                    }
                    return s;
                }
                return GUI.Labels.Sister;
            }
        }

        /// <summary>
        /// Describes the student as a publisher, MS, or elder, and as an active or inactive publisher.
        /// </summary>
        [JsonIgnore]
        public string Description
        {
            // Unlike StudentType, this ignores IsBrother and FamilyHead. It picks the
            // responsibility label, with any value other than MS or Elder falling to Publisher,
            // then always appends the active or inactive label in lower case, giving the form
            // "role, status".
            get
            {
                string s;
                switch (Responsibility)
                {
                    case StudentResponsibility.MS:
                        s = GUI.Labels.MS;
                        break;
                    case StudentResponsibility.Elder:
                        s = GUI.Labels.Elder;
                        break;
                    default:
                        s = GUI.Labels.Publisher;
                        break;
                }
                if (IsActive)
                {
                    s = s + ", " + GUI.Labels.Active.ToLower();
                }
                else
                {
                    s = s + ", " + GUI.Labels.Inactive.ToLower();
                }
                return s;
            }
        }

        /// <summary>
        /// Each constant is a distinct power of two, so they combine in UseForFlags without
        /// clashing; since that field is serialized as "usefor", changing a value changes the
        /// meaning of flags already stored.
        /// </summary>
        public const int TMS_USEFOR_FLAGS_CHAIR = 1;
        public const int TMS_USEFOR_FLAGS_PRAYER = 2;
        public const int TMS_USEFOR_FLAGS_TREATALK = 4;
        public const int TMS_USEFOR_FLAGS_TREADIG = 8;
        public const int TMS_USEFOR_FLAGS_TREAREAD = 16;
        public const int TMS_USEFOR_FLAGS_APPLYPREP = 32;
        public const int TMS_USEFOR_FLAGS_APPLYIC = 64;
        public const int TMS_USEFOR_FLAGS_APPLYRV = 128;
        public const int TMS_USEFOR_FLAGS_APPLYBS = 256;
        public const int TMS_USEFOR_FLAGS_LIVING = 512;
        public const int TMS_USEFOR_FLAGS_CBS = 2048;
        public const int TMS_USEFOR_FLAGS_CBSREAD = 4096;
        public const int TMS_USEFOR_FLAGS_ASST = 8192;
        public const int TMS_USEFOR_FLAGS_AUXCLASSCOUNSELOR = 16384;
        public const int TMS_USEFOR_FLAGS_MOBILE_ASSISTANT = 32768;
        public const int TMS_USEFOR_FLAGS_APPLYTALK = 65536;

        /// <summary>
        /// Gets whether an assignment type is flagged for this student.
        /// </summary>
        public bool GetUsedFor(AssignmentType eTaskType)
        {
            try
            {
                // Each case masks one bit and compares it with the bit itself, so the result is
                // true only when that bit is set. RV1 and RV2 share the return-visit bit, the four
                // assistant types share the assistant bit, and AuxCounselor reads the chairman
                // bit; a type with no case, such as RV3 or None, yields false. Example: flags 8194
                // (8192 + 2) give true for Prayer and ICAsst and false for Chairman.
                switch (eTaskType)
                {
                    case AssignmentType.Chairman:
                        return (UseForFlags & TMS_USEFOR_FLAGS_CHAIR) == TMS_USEFOR_FLAGS_CHAIR;
                    case AssignmentType.Prayer:
                        return (UseForFlags & TMS_USEFOR_FLAGS_PRAYER) == TMS_USEFOR_FLAGS_PRAYER;
                    case AssignmentType.TreasTalk:
                        return (UseForFlags & TMS_USEFOR_FLAGS_TREATALK) == TMS_USEFOR_FLAGS_TREATALK;
                    case AssignmentType.TreasDigging:
                        return (UseForFlags & TMS_USEFOR_FLAGS_TREADIG) == TMS_USEFOR_FLAGS_TREADIG;
                    case AssignmentType.BibleReading:
                        return (UseForFlags & TMS_USEFOR_FLAGS_TREAREAD) == TMS_USEFOR_FLAGS_TREAREAD;
                    case AssignmentType.IC:
                        return (UseForFlags & TMS_USEFOR_FLAGS_APPLYIC) == TMS_USEFOR_FLAGS_APPLYIC;
                    case AssignmentType.RV1:
                    case AssignmentType.RV2:
                        return (UseForFlags & TMS_USEFOR_FLAGS_APPLYRV) == TMS_USEFOR_FLAGS_APPLYRV;
                    case AssignmentType.BS:
                        return (UseForFlags & TMS_USEFOR_FLAGS_APPLYBS) == TMS_USEFOR_FLAGS_APPLYBS;
                    case AssignmentType.Talk:
                        return (UseForFlags & TMS_USEFOR_FLAGS_APPLYTALK) == TMS_USEFOR_FLAGS_APPLYTALK;
                    case AssignmentType.LAC:
                        return (UseForFlags & TMS_USEFOR_FLAGS_LIVING) == TMS_USEFOR_FLAGS_LIVING;
                    case AssignmentType.CBSConductor:
                        return (UseForFlags & TMS_USEFOR_FLAGS_CBS) == TMS_USEFOR_FLAGS_CBS;
                    case AssignmentType.CBSReader:
                        return (UseForFlags & TMS_USEFOR_FLAGS_CBSREAD) == TMS_USEFOR_FLAGS_CBSREAD;
                    case AssignmentType.ICAsst:
                    case AssignmentType.RV1Asst:
                    case AssignmentType.RV2Asst:
                    case AssignmentType.BSAsst:
                        return (UseForFlags & TMS_USEFOR_FLAGS_ASST) == TMS_USEFOR_FLAGS_ASST;
                    case AssignmentType.AuxCounselor:
                        return (UseForFlags & TMS_USEFOR_FLAGS_CHAIR) == TMS_USEFOR_FLAGS_CHAIR;
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets whether an assignment type is flagged for this student.
        /// </summary>
        public void SetUsedFor(AssignmentType eTaskType, bool isUsed)
        {
            try
            {
                // Turning a type on ORs its bit into UseForFlags, and turning it off ANDs with the
                // complement, leaving every other bit as it was. Because bits are shared, setting
                // RV1 also makes GetUsedFor(RV2) true, and clearing BSAsst clears every assistant
                // type. Types with no case change nothing, AuxCounselor included; its GetUsedFor
                // result follows the Chairman bit instead.
                if (isUsed)
                {
                    switch (eTaskType)
                    {
                        case AssignmentType.Chairman:
                            // The compound assignment already stores the new value, and the outer
                            // assignment stores the same value again. Example: flags 2, setting
                            // Chairman, gives 2 | 1 = 3.
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_CHAIR;
                            break;
                        case AssignmentType.Prayer:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_PRAYER;
                            break;
                        case AssignmentType.TreasTalk:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_TREATALK;
                            break;
                        case AssignmentType.TreasDigging:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_TREADIG;
                            break;
                        case AssignmentType.BibleReading:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_TREAREAD;
                            break;
                        case AssignmentType.IC:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_APPLYIC;
                            break;
                        case AssignmentType.RV1:
                        case AssignmentType.RV2:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_APPLYRV;
                            break;
                        case AssignmentType.BS:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_APPLYBS;
                            break;
                        case AssignmentType.Talk:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_APPLYTALK;
                            break;
                        case AssignmentType.LAC:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_LIVING;
                            break;
                        case AssignmentType.CBSConductor:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_CBS;
                            break;
                        case AssignmentType.CBSReader:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_CBSREAD;
                            break;
                        case AssignmentType.ICAsst:
                        case AssignmentType.RV1Asst:
                        case AssignmentType.RV2Asst:
                        case AssignmentType.BSAsst:
                            UseForFlags = UseForFlags |= TMS_USEFOR_FLAGS_ASST;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (eTaskType)
                    {
                        case AssignmentType.Chairman:
                            // Example: flags 3, clearing Chairman, gives 3 & ~1 = 2, leaving
                            // Prayer set.
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_CHAIR;
                            break;
                        case AssignmentType.Prayer:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_PRAYER;
                            break;
                        case AssignmentType.TreasTalk:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_TREATALK;
                            break;
                        case AssignmentType.TreasDigging:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_TREADIG;
                            break;
                        case AssignmentType.BibleReading:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_TREAREAD;
                            break;
                        case AssignmentType.IC:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_APPLYIC;
                            break;
                        case AssignmentType.RV1:
                        case AssignmentType.RV2:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_APPLYRV;
                            break;
                        case AssignmentType.BS:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_APPLYBS;
                            break;
                        case AssignmentType.Talk:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_APPLYTALK;
                            break;
                        case AssignmentType.LAC:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_LIVING;
                            break;
                        case AssignmentType.CBSConductor:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_CBS;
                            break;
                        case AssignmentType.CBSReader:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_CBSREAD;
                            break;
                        case AssignmentType.ICAsst:
                        case AssignmentType.RV1Asst:
                        case AssignmentType.RV2Asst:
                        case AssignmentType.BSAsst:
                            UseForFlags = UseForFlags &= ~TMS_USEFOR_FLAGS_ASST;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a string we can use to describe what this student is eligible for.
        /// </summary>
        [JsonIgnore]
        public string UseForDescription
        {
            // Appends an English name and ", " for each flag found, in the order of the checks
            // below rather than bit order. If nothing matches, s stays null and the property
            // returns null rather than an empty string. Example: flags 3 (Prayer and Chairman)
            // give "Prayer, Chairman". The return-visit and Bible-study bits are not listed, and
            // the ICAsst check stands for the whole shared assistant bit.
            get
            {
                string s = null;
                if (GetUsedFor(AssignmentType.Prayer))
                {
                    s += "Prayer, ";
                }
                if (GetUsedFor(AssignmentType.Chairman))
                {
                    s += "Chairman, ";
                }
                if (GetUsedFor(AssignmentType.TreasTalk))
                {
                    s += "Treasures, ";
                }
                if (GetUsedFor(AssignmentType.TreasDigging))
                {
                    s += "Digging, ";
                }
                if (GetUsedFor(AssignmentType.LAC))
                {
                    s += "LAC Parts, ";
                }
                if (GetUsedFor(AssignmentType.CBSConductor))
                {
                    s += "CBS, ";
                }
                if (GetUsedFor(AssignmentType.CBSReader))
                {
                    s += "CBS Reader, ";
                }
                if (GetUsedFor(AssignmentType.Talk))
                {
                    s += "Apply Talk, ";
                }
                if (GetUsedFor(AssignmentType.BibleReading))
                {
                    s += "Bible Reading, ";
                }
                if (GetUsedFor(AssignmentType.IC))
                {
                    s += "Apply Demo, ";
                }
                if (GetUsedFor(AssignmentType.ICAsst))
                {
                    s += "Assistant, ";
                }

                if (!string.IsNullOrEmpty(s))
                {
                    // Drops the trailing ", " from the last append; any non-empty s ends with that
                    // pair, so the index is always in range.
                    s = s.Remove(s.Length - 2);
                }

                return s;
            }
        }

        [JsonIgnore]
        public string AwayCaption
        {
            get
            {
                try
                {
                    return null;
                }
                catch
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Not serialized; both device lists start as empty arrays, so they can be enumerated
        /// before anything is assigned.
        /// </summary>
        [JsonIgnore]
        public String[] IOSDevices { get; set; } = new String[0];

        [JsonIgnore]
        public String[] AndroidDevices { get; set; } = new String[0];


    }
}
