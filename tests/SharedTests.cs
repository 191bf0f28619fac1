/*
 * Checks the shared model types one behaviour at a time: flag decoding and setters on Student,
 * derived display strings, meeting and section lookups, cancellation rules, date text that depends
 * on the culture, and the JSON names the model is written under. Each test builds objects with
 * initializers and asserts only on what they compute. The culture test alone changes global state:
 * it sets GUI.Culture.CultureCode and restores en-US in a finally block, so a failed assertion
 * cannot leave later tests running under de-DE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TMSShared;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    public class SharedTests
    {
        [Fact]
        public void RespFlagsDecodeResponsibilityAndFamilyHead()
        {
            // Each flag value becomes a fresh Student; the expected list shows that 3 decodes to
            // Publisher like 0, and that 5 and 6 add the family-head marker to MS and Elder.
            var decoded = new[] { 0, 1, 2, 3, 5, 6 }.Select(flags => new Student { RespFlags = flags }).Select(s => s.Responsibility + (s.FamilyHead ? "+head" : ""));
            Assert.Equal(new[] { "Publisher", "MS", "Elder", "Publisher", "MS+head", "Elder+head" }, decoded);
        }

        [Fact]
        public void UseForTypesThatShareABitGoTogetherAndAuxCounselorCannotBeSet()
        {
            var student = new Student();
            // Setting AuxCounselor has no effect, so UseForFlags stays 0.
            student.SetUsedFor(AssignmentType.AuxCounselor, true);
            Assert.Equal(0, student.UseForFlags);

            // After RV1, BSAsst and Chairman are set, RV2 reads true through the bit it shares
            // with RV1, the other assistant types read true through BSAsst's bit, and AuxCounselor
            // reads true even though it cannot be set directly.
            student.SetUsedFor(AssignmentType.RV1, true);
            student.SetUsedFor(AssignmentType.BSAsst, true);
            student.SetUsedFor(AssignmentType.Chairman, true);
            Assert.True(student.GetUsedFor(AssignmentType.RV2));
            Assert.All(new[] { AssignmentType.ICAsst, AssignmentType.RV1Asst, AssignmentType.RV2Asst }, t => Assert.True(student.GetUsedFor(t)));
            Assert.True(student.GetUsedFor(AssignmentType.AuxCounselor));

            // Clearing RV2 also clears RV1 because they share a bit, which leaves exactly the
            // assistant and chairman bits.
            student.SetUsedFor(AssignmentType.RV2, false);
            Assert.False(student.GetUsedFor(AssignmentType.RV1));
            Assert.Equal(Student.TMS_USEFOR_FLAGS_ASST | Student.TMS_USEFOR_FLAGS_CHAIR, student.UseForFlags);
        }

        [Fact]
        public void UseForDescriptionIsNullWithoutFlagsAndHasNoTrailingComma()
        {
            Assert.Null(new Student().UseForDescription);
            // Three flags give three names joined by ", " with no trailing separator; with no
            // flags the description is null, not an empty string.
            Assert.Equal("Prayer, Chairman, Assistant", new Student { UseForFlags = Student.TMS_USEFOR_FLAGS_PRAYER | Student.TMS_USEFOR_FLAGS_CHAIR | Student.TMS_USEFOR_FLAGS_ASST }.UseForDescription);
        }

        [Fact]
        public void StudyHistoryRecentKeepsThePastYearAfter2019Sorted()
        {
            // The entries are offset by -10, -400 and -30 days, plus one fixed early entry. Only
            // -30 and -10 remain, oldest first. Days are rounded because DateTime.Now moves
            // between building the list and checking it.
            var student = new Student { StudyHistory = new[] { -10, -400, -30 }.Select(d => new StudyHist { DateConsidered = DateTime.Now.AddDays(d) })
                .Append(new StudyHist { DateConsidered = new DateTime(2019, 1, 1) }).ToList() };
            Assert.Equal(new[] { -30, -10 }, student.StudyHistoryRecent.Select(h => (int)Math.Round((h.DateConsidered - DateTime.Now).TotalDays)));
            // A null history gives null rather than an empty list.
            Assert.Null(new Student { StudyHistory = null }.StudyHistoryRecent);
        }

        [Fact]
        public void StudentTypeOfASisterIgnoresHerFlags()
        {
            // RespFlags of 6 would decode as an elder and family head, but a sister's type is just
            // "Sister"; for a brother, 5 gives "M.S., family head".
            Assert.Equal("Sister", new Student { IsBrother = false, RespFlags = 6 }.StudentType);
            Assert.Equal("M.S., family head", new Student { IsBrother = true, RespFlags = 5 }.StudentType);
        }

        [Fact]
        public void ChairmanIsTheFirstStudentOfTheFirstSongPart()
        {
            var chairman = new Student { FullName = "Tom" };
            // The chairman is found on the Song1 part even though a TreasTalk part comes before
            // it.
            var meeting = new Meeting { Parts = { new Part { PartType = PartType.TreasTalk }, new Part { PartType = PartType.Song1, Assignments = { new Assignment { Student = chairman } } } } };
            Assert.Same(chairman, meeting.GetChairman());
            Assert.Null(new Meeting { Parts = { new Part { PartType = PartType.TreasTalk } } }.GetChairman());
            // Null Parts gives a null chairman instead of throwing.
            Assert.Null(new Meeting { Parts = null }.GetChairman());
        }

        [Fact]
        public void PartsMapToSectionsAndSectionsToColours()
        {
            // Song3 belongs to LAC, and COTalk has no section, so it maps to Unknown.
            Assert.Equal("Treasures Apply LAC Unknown",
                string.Join(" ", new[] { PartType.BibleReading, PartType.Apply4, PartType.Song3, PartType.COTalk }.Select(t => new Part { PartType = t }.SectionType)));
            Assert.Equal(Color.FromHex("#BF852A"), MeetingSection.GetSectionColor(MeetingSectionType.Apply));
            Assert.Equal(Color.FromHex("#F5EAEB"), MeetingSection.GetSectionColorBackground(MeetingSectionType.LAC));
            // Unknown has no colour: both the main and the background lookup give Transparent.
            Assert.Equal(Color.Transparent, MeetingSection.GetSectionColor(MeetingSectionType.Unknown));
            Assert.Equal(Color.Transparent, MeetingSection.GetSectionColorBackground(MeetingSectionType.Unknown));
        }

        [Fact]
        public void CancellationCaptionAndIsCancelledAgreeOnAWhitespaceReason()
        {
            // A reason made only of whitespace counts as no reason, so the week gets no caption
            // and is not cancelled; IsAssembly alone is enough for both, with "Assembly" as the
            // caption.
            var week = new TMSShared.Week { CancelReason = " " };
            Assert.Null(week.GetCancellationCaption());
            Assert.False(week.GetIsCancelled());
            week = new TMSShared.Week { IsAssembly = true, CancelReason = " " };
            Assert.Equal("Assembly", week.GetCancellationCaption());
            Assert.True(week.GetIsCancelled());
        }

        [Fact]
        public void StudyDescriptionSynopsisImageAndHistDateUnderAnotherCulture()
        {
            // A StudyNum of 0 gives no full description even when there is text; otherwise the
            // result is "#", the number, a space and the description.
            Assert.Null(new Study { StudyNum = 0, Description = "x" }.GetFullDescription());
            Assert.Equal("#13 Satan's Incitement", new Study { StudyNum = 13, Description = "Satan's Incitement" }.GetFullDescription());
            Assert.Equal("syn_video32.png", new SynopsisPoint(SynopsisType.Video, PartType.LAC1, "").ImageSource);
            try
            {
                GUI.Culture.CultureCode = "de-DE";
                // Under de-DE, HistDate gives the day and month with two digits each, separated by
                // dots.
                Assert.Equal("05.01.2026", new StudyHist { DateConsidered = new DateTime(2026, 1, 5) }.HistDate);
            }
            finally
            {
                GUI.Culture.CultureCode = "en-US";
            }
        }

        [Fact]
        public void ModelRoundTripsItsJsonNames()
        {
            var family = new Family { FamilyID = 4, LastName = "Lee", Students = new List<Student> { new Student { StudentID = 7, FullName = "Ann Lee", EmailAddress = "ann@example.org", IsBrother = false, Responsibility = StudentResponsibility.MS, FamilyHead = true, UseForFlags = 8, IsActive = false, StudyHistory = { new StudyHist { Key = "k", StudyNum = 3, DateConsidered = new DateTime(2026, 1, 5) } } } } };
            var week = new TMSShared.Week { WeekId = "2026-01-19", IsCOVisit = true, IsAssembly = true, CancelReason = "x", CLMClassCount = 2 };

            // Wrapping both objects in one anonymous object serializes them into a single JObject,
            // so the property names can be read exactly as the serializer wrote them.
            var json = JObject.FromObject(new { family, week });
            // Family writes only id, lname and members, in that order. The student values show MS
            // written as 1 and the study history under sHist, with its number under study.
            Assert.Equal(new[] { "id", "lname", "members" }, ((JObject)json["family"]).Properties().Select(p => p.Name));
            Assert.Equal("Ann Lee|ann@example.org|1|True|8|False|3", string.Join("|", new[] { "fullname", "email", "resp", "head", "usefor", "active" }.Select(n => json["family"]["members"][0][n])) + "|" + json["family"]["members"][0]["sHist"][0]["study"]);
            // Week keeps Meetings under its own name, next to the short names w, co, assbly,
            // reason and classCount.
            Assert.Equal(new[] { "w", "co", "assbly", "reason", "classCount", "Meetings" }, ((JObject)json["week"]).Properties().Select(p => p.Name));

            // The round trip reads the same names back; the checks cover ID, name, responsibility,
            // the head and active flags, and the history's number, key and date.
            var back = JsonConvert.DeserializeObject<Family>(json["family"].ToString());
            var student = back.Students.Single();
            Assert.Equal("7 Ann Lee MS True False 3 k 2026-01-05", student.StudentID + " " + student.FullName + " " + student.Responsibility + " " + student.FamilyHead + " " + student.IsActive + " " + student.StudyHistory[0].StudyNum + " " + student.StudyHistory[0].Key + " " + student.StudyHistory[0].DateConsidered.ToString("yyyy-MM-dd"));
            // The pattern match yields null if deserialization returns null, so that case fails
            // the equality check instead of throwing.
            Assert.Equal("2026-01-19 True 2", JsonConvert.DeserializeObject<TMSShared.Week>(json["week"].ToString()) is TMSShared.Week w ? w.WeekId + " " + w.IsAssembly + " " + w.CLMClassCount : null);
        }
    }
}
