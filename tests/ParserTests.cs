/*
 * Checks that ParseStudentsDAT reads only the [STUDENTS] section, turns a non-numeric id into 0,
 * and returns null for a line with too few fields.
 */
using CLMESync;
using Xunit;

namespace Tests
{
    public class ParserTests
    {
        [Fact]
        public void OnlyStudentsSectionCountsShortLineGivesNullAndBadIdGivesZero()
        {
            var users = DatFileParserService.ParseStudentsDAT("[FAMILIES]\r\n9|a|b|c|d|Family|f@example.org\r\n[STUDENTS]\r\nx|a|b|c|d|Ann Lee|ann@example.org\r\n[OTHER]\r\n8|a|b|c|d|Other|o@example.org\r\n");
            Assert.Equal(0, Assert.Single(users).StudentID);
            Assert.Equal("Ann Lee", users[0].FullName);

            Assert.Null(DatFileParserService.ParseStudentsDAT("[STUDENTS]\r\n1|a|b\r\n"));
        }
    }
}
