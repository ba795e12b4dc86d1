/*
 * Serializable JSON shape of a ranking answer: rows with player id, country, name, the nullable
 * score columns that RankingManager reads per tab, and an update time.
 */
using System;
using Cross;

namespace Cross.WebService
{
    [Serializable]
    public class Ranking : CommonJsonObject
    {
        public Status[] list;
        public class Status
        {
            public string generateId;
            public string countryCode;
            public string userName;
            public int? score;
            public int? daily;
            public int? total;
            public int? int01;
            public int? int02;
            public int? int03;
            public DateTime updateDatetime;
        }
    }
}
