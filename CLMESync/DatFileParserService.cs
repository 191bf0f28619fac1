/*
 * Reads a bracketed-section text file and turns each non-empty line of its [STUDENTS] section into
 * a user, taking ID, name and email from pipe-separated fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CLMESync
{
    public static class DatFileParserService
    {
        public static List<UsersDTO> ParseStudentsDAT(string contents)
        {
            try {
                string[] entry;
                string section = null;
                // Splits only on "\r\n"; a file with bare "\n" line ends comes through as one long
                // line.
                string[] lines = contents.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                List<UsersDTO> userList = new List<UsersDTO>();
                foreach (string line in lines.Where(x => x.Length > 0))
                {
                    // Any line holding both brackets starts a new section, so lines under other
                    // sections are skipped until [STUDENTS] appears, matched exactly.
                    if(line.Contains("[") & line.Contains("]"))
                    {
                        section = line;
                        continue;
                    }
                    if(section != null)
                    {
                        if (section == "[STUDENTS]")
                        {
                            // Field 0 is the ID, 5 the name, 6 the email: "7|a|b|c|d|Name|Mail"
                            // gives StudentID 7. A line with fewer than seven fields throws.
                            entry = line.Split('|');
                            userList.Add(new UsersDTO()
                            {
                                StudentID = entry[0].ToInt(),
                                FullName = entry[5],
                                Email = entry[6]
                            });
                        }
                    }
                   
                }
                return userList;
            } catch (Exception)
            {
                // Any failure returns null, not the users parsed so far.
                return null;
            }
            
        }
    }
}
