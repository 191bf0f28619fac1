/*
 * Builds a schedule model in memory, renders it to an RTF file through the generator, and reads
 * the file back both as raw RTF and, through RtfPipe, as HTML. Tests check layout markers such as
 * footers and page breaks in the raw RTF and visible text in the HTML. Schedule fixes the shape of
 * the data: one week per index, four sections per week, one line item per section, with an
 * optional cancelled week and a switch for the left (auxiliary) names.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using S140Generator;
using Xunit;

namespace Tests
{
    public class S140Tests
    {
        /// <summary>
        /// Week i's heading number is 5 + 7i, so index 2 gives 19. The default of -1 for cancelled
        /// matches no index, so no week is cancelled unless a test asks for one.
        /// </summary>
        static DTO Schedule(int weeks, bool auxiliary, int cancelled = -1)
        {
            DTO dto = new DTO { CongregationName = "Riverside Кирилл", MainTitle = "Midweek Meeting Schedule" };
            for (int i = 0; i < weeks; i++)
            {
                Week week = new Week { DateHeading = "January " + (5 + 7 * i), ChairmanLabel = "Chairman", ChairmanName = "Chair" + i, AuxLabel = "Auxiliary Classroom Counselor", AuxName = "Sam" + i };
                if (i == cancelled) week.CancelReason = "Circuit assembly week";
                // The first title is null, so each week has one section without a heading plus
                // three titled ones, all with the same left and right headings.
                foreach (string title in new[] { null, "TREASURES 致力", "APPLY YOURSELF", "LIVING AS CHRISTIANS" })
                {
                    week.MeetingSections.Add(new MeetingSection { SectionTitle = title, LeftHeading = "Auxiliary Classroom", RightHeading = "Main Hall", LineItems =
                    {
                        new LineItem { StartTime = "7:00", Description = "Bible Reading (4 min.)", LeftLabel = "Student", LeftName = auxiliary ? "Left" + i : null, RightLabel = "Prayer", RightName = "Right" + i },
                    } });
                }
                dto.Weeks.Add(week);
            }
            return dto;
        }

        static string Generate(DTO dto, out string html)
        {
            string path = Path.Combine(Run.TempDir(), "S-140.rtf");
            S140.GenerateS140(dto, path);
            string rtf = File.ReadAllText(path);
            // Text checks use the HTML because names such as the Cyrillic and CJK ones appear
            // there as plain text, while the RTF holds them in encoded form.
            html = RtfPipe.Rtf.ToHtml(rtf);
            return rtf;
        }

        static int Count(string text, string part)
        {
            // Escape turns part into a literal pattern, so characters such as "<" or the backslash
            // in "\page" are matched as text; matches do not overlap.
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        [Fact]
        public void ScheduleHoldsTitleWeeksNamesFooterAndCancellation()
        {
            // Week 2 is cancelled, so its names must be absent, but its heading (5 + 14 = 19) and
            // the cancel reason must still appear.
            string rtf = Generate(Schedule(5, true, cancelled: 2), out string html);

            Assert.StartsWith(@"{\rtf1", rtf);
            Assert.Contains("Riverside Кирилл", html);
            Assert.Contains("TREASURES 致力", html);
            foreach (int i in new[] { 0, 1, 3, 4 })
                Assert.All(new[] { "January " + (5 + 7 * i), "Chair" + i, "Sam" + i, "Left" + i, "Right" + i }, name => Assert.Contains(name, html));
            Assert.Contains("January 19", html);
            Assert.DoesNotContain("Left2", html);
            Assert.Contains("Circuit assembly week", html);
            // The footer group and the form code are checked in the raw RTF, since they are markup
            // rather than body text.
            Assert.Contains(@"{\footer", rtf);
            Assert.Contains("S-140-E  11/20", rtf);
        }

        [Fact]
        public void AuxiliaryRowAndHeadingsOnlyWhenSomeWeekHasALeftName()
        {
            // Only the auxiliary flag differs between the two runs.
            Generate(Schedule(2, true), out string with);
            Generate(Schedule(2, false), out string without);

            Assert.Equal(2, Count(with, "Sam"));
            // With left names, each of the two weeks shows its aux name once, and the heading
            // appears 2 × 4 = 8 times, once per section; the trailing "<" makes the match end at
            // the heading text, so "Auxiliary Classroom Counselor" is not counted.
            Assert.Equal(8, Count(with, "Auxiliary Classroom<"));
            Assert.Equal(0, Count(without, "Sam"));
            Assert.Equal(0, Count(without, "Auxiliary Classroom"));
            Assert.Equal(0, Count(without, "Main Hall"));
        }

        [Fact]
        public void NewPageTitleFollowsWeeksOneAndThreeButNotTheLastOfFour()
        {
            // Four weeks give two titles and five give three, so a title is repeated after weeks 1
            // and 3 but never after the last week; five weeks therefore need two page breaks.
            Assert.Equal(2, Count(Generate(Schedule(4, true), out _), "Midweek Meeting Schedule"));
            Assert.Equal(3, Count(Generate(Schedule(5, true), out _), "Midweek Meeting Schedule"));
            Assert.Equal(2, Count(Generate(Schedule(5, true), out _), @"\page"));
        }

        [Fact]
        public void EnsureColonAndTruncateAtWord()
        {
            Assert.Equal("Prayer:", "Prayer".EnsureColon());
            Assert.Equal("Prayer:", "Prayer:".EnsureColon());
            Assert.Null(((string)null).EnsureColon());
            // "..." is appended only when words were dropped; a double space between the words
            // yields just "one...".
            Assert.Equal("one two...", "one two three".TruncateAtWord(2));
            Assert.Equal("one two", "one two".TruncateAtWord(2));
            Assert.Equal("one...", "one  two".TruncateAtWord(2));
        }
    }
}
