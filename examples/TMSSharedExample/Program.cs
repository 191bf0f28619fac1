using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TMSShared;

namespace TMSSharedExample
{
    /// <summary>
    /// Reads students and a week in the model's own JSON names, and prints what the model makes of
    /// them.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            JObject json = JObject.Parse(File.ReadAllText(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "congregation.json")));
            foreach (Student student in json["students"].ToObject<List<Student>>())
            {
                Console.WriteLine(student.FullName + ": " + student.StudentType + " | " + student.Description + " | " + (student.UseForDescription ?? "(no assignments)"));
            }
            Week week = json["week"].ToObject<Week>();
            Console.WriteLine("Week " + week.WeekId + ": " + (week.GetCancellationCaption() ?? "meeting as usual"));
        }
    }
}
