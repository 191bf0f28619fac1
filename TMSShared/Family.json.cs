/*
 * Binds a family record to the JSON keys id, lname and members, the last holding its students.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TMSShared
{
	public class Family
	{
		[JsonProperty("id")] public int FamilyID { get; set; }

		[JsonProperty("lname")] public string LastName { get; set; }

		[JsonProperty("members")] public List<Student> Students { get; set; }
	}
}
