/*
 * Groups the results of one data fetch: songs, studies, schedules, congregation, calendar weeks,
 * families, delegations and confirmations, plus an error message and a load time. Gui stays a raw
 * JObject, so its shape is not fixed by any type here.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace TMSShared
{
    public class DataGetDTO
    {
        public List<Song> Songs { get; set; }

        public List<Study> Studies { get; set; }

        public List<CLMCurriculum> Schedules { get; set; }

        public JObject Gui { get; set; }

        public Congregation Congregation { get; set; }

        public List<Week> Calendar { get; set; }

        public Families Families { get; set; }

        public List<Delegation> COBE { get; set; }

        public List<Delegation> LaMMO { get; set; }

        public List<Confirmation> Confirmations { get; set; }

        public string ErrorMessage { get; set; }

        public long LoadTime { get; set; }

    }
}
